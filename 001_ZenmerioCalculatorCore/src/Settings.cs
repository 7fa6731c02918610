/*
 * Holds the user's calculator settings and loads or saves them through one DictionaryOperation
 * pass in DoPerformOperation. In that pass each property is read or written under a string key
 * with a default, and the complex number, matrix and graph child settings and the programmable key
 * lookups are handled too when the pass is recursive. Instances are made through New with a
 * SettingsSetupType that performs the first load, or copied by round-tripping another instance
 * through a free key-value table. Save writes to the window's "userSettings" table.
 * SettingsAdditions turns the stored values into decimal and number display options used
 * elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.UserData;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Keyboard;

namespace Zenmerio.Calculator.Core {

/// <summary>
/// The properties that DoPerformOperation reads and writes are the only state that Save, the copy
/// constructor and the table loads carry over.
/// </summary>
public sealed class Settings : DictionaryOperationTarget, IGetSettings {

    #region Constants -----------------------------------------------------------------------------------------

    const string AngleModeKey = "AngleMode";
    const string MaxDigitsForDecimalNotationKey = "MaxDigitsForDecimalNotation";
    const string MaxDigitsForExactKey = "MaxDigitsForExact";
    const string MinPowerOfTenForDecimalNotationKey = "MinPowerOfTenForDecimal";
    const string EngineeringNotationKey = "EngineeringNotation";
    const string DisplayDigitsKey = "DisplayDigits";
    const string OutputFormKey = "DefaultOutputForm";
    const string HistoryFormatKey = "HistoryFormat";
    const string OverflowPowerOf2Key = "OverflowPowerOf2";
    const string SoundOnKey = "SoundOn";
    const string TrailingZeroesKey = "TrailingZeroes";
    const string CommasInNumbersKey = "CommasInNumbers";
    const string LabelGraphKey = "LabelGraph";
    const string PortraitKeyboardTypeKey = "PortraitKeyboardType";
    const string IdleTimerStateKey = "IdleTimerState";
    const string SigFigsKey = "SigFigs";
    const string ProgrammableKeysEnabledKey = "ProgrammableKeysEnabled";
    const string ProgrammableLookupsKey = "ProgrammableLookups";
    const string CalculatorModeKey = "CalculatorMode";

    #endregion


    #region Computed properties ------------------------------------------------------------------------------

    public Settings GetSettings() { return this; }

    /// <summary>
    /// The setter tells the operating system layer about the new state only when the value actually
    /// changes, so reassigning the same value during a load triggers no update.
    /// </summary>
    public IdleTimerState IdleTimerState {
        get => _IdleTimerState;
        set {
            if(value != _IdleTimerState) {
                _IdleTimerState = value;
                WJOperatingSystem.Current.UpdateIdleTimer(value);
            }
        }
    }
    IdleTimerState _IdleTimerState { get; set; }

    public CalculatorMode CalculatorMode { get; set; }

    public AngleMode AngleMode { get; set; }
    internal InputOutputMode InputOutputMode { get; set; }

    /// <summary>
    /// Window frames are kept by index, and a NaN rectangle is passed as the fallback for an index
    /// that has no stored frame.
    /// </summary>
    public Rectangle GetWindowFrame(int windowIndex) { return _WindowFrames.SafeEntry(windowIndex, RectangleAdditions.NaN); }
    public void SetWindowFrame(int windowIndex, RectangleF frame) {
        // The frame is converted to an integral Rectangle before it is stored, because the list
        // only holds integer rectangles.
        var rectangle = frame.IntegralRect();
        _WindowFrames.SetAtIndex(windowIndex, rectangle, () => RectangleAdditions.NaN);
    }

    public int MaxDigitsForDecimalNotation { get; set; }
    public int MaxDigitsForExact { get; set; }
    public int MinPowerOfTenForDecimal { get; set; }
    public int DisplayDigits { get; set; }

    internal NumericalWrapperStrategy WrapperStrategy => InputOutputMode.GetNumericalWrapperStrategy();

    public bool SigFigs { get; set; }
    public bool TrailingZeroes { get; set; }
    public bool SoundOn { get; set; }
    public bool CommasInNumbers { get; set; }
    public bool ProgrammableKeysEnabled { get; set; }
    public bool EngineeringNotation { get; set; }
    public CalculatorExpressionFormat HistoryFormat { get; set; }

    /// <summary>
    /// Posts the keyboard-type notification only on a real change and only once HaveLoaded is set,
    /// so changes made while the settings are first being loaded do not notify.
    /// </summary>
    public KeyboardWidth PortraitKeyboardType {
        get => _PortraitKeyboardType;
        set {
            if(value != _PortraitKeyboardType) {
                _PortraitKeyboardType = value;
                if(HaveLoaded) {
                    WJNotificationCenter.DefaultCenter.Post(NotificationKey.SettingsKeyboardType, this, null, false);
                }
            }
        }
    }
    KeyboardWidth _PortraitKeyboardType { get; set; }

    /// <summary>
    /// The programmed command dictionary lives on ProgrammableInsertCommandLookups and is passed
    /// through the operation under ProgrammableLookupsKey, with an empty dictionary as the default,
    /// and the result is assigned back.
    /// </summary>
    void HandleLookups(DictionaryOperation op) {
        var current = ProgrammableInsertCommandLookups.ProgrammedCommands;
        var dict = op.PerformDictionary(current, ProgrammableLookupsKey, () => new Dictionary<string, string>());
        ProgrammableInsertCommandLookups.ProgrammedCommands = dict;
    }

    /// <summary>
    /// True only when the current operating system reports itself as Apple.
    /// </summary>
    public bool ShouldSaveUpgradeStateToDisk() {
        if(WJOperatingSystem.Current.IsApple()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Saves these settings to the window's user settings table.
    /// </summary>
    /// <param name="window"></param>
    /// <param name="toStore">If true, the window's table cache is also saved to the store.</param>
    public void Save(IGetWindowModel window, bool toStore) {
        // Settings are stored in the "userSettings" table of the window's table cache, which is
        // the same table name that SettingsSetupTypes.TableCache loads from.
        var cache = window.GetTablesViaWM();
        var wm = window.GetWindowModel();
        var table = cache.GetKeyValueTable("userSettings",
            wm, true);
        SaveToTable(table, true, false);
        if(toStore) {
            // Writing the cache to the store is a separate step from filling the table, so with
            // toStore false the change stays in the cache only.
            cache.SaveTables(wm.GetStore());
        }
    }

    /// <summary>
    /// A NaN rectangle is returned unchanged. Otherwise X and Y are restricted to 0 through 10000,
    /// width to 100 through the main screen's pixel width, and height to 150 through its pixel
    /// height.
    /// </summary>
    static Rectangle DecodeWindowFrame(string str) {
        var rect = RectangleAdditions.FromShortString(str);
        if(!rect.IsNaN()) {
            rect.X = rect.X.RestrictToRange(0, 10000);
            rect.Y = rect.Y.RestrictToRange(0, 10000);
            rect.Width = rect.Width.RestrictToRange(100, Screen.MainScreen.PixelSize.Width);
            rect.Height = rect.Height.RestrictToRange(150, Screen.MainScreen.PixelSize.Height);
        }

        return rect;
    }

    List<Rectangle> _WindowFrames { get; set; } = new List<Rectangle>();

    public void LogWindowFrames() {
        var count = _WindowFrames.Count;

        for(int i = 0, max = Math.Min(4, count); i < max; i++) {
        }

    }

    /// <summary>
    /// The default output form comes from the current InputOutputMode with a null argument, so it
    /// changes whenever that mode is reloaded.
    /// </summary>
    internal IWrapperFunction DefaultOutputForm => InputOutputMode.GetOutputForm(null);
    CalculatorExpressionFormat GetDefaultHistoryFormat() => CalculatorExpressionFormat.Math;

    #endregion


    #region From interfaces -----------------------------------------------------------------------------------

    /// <summary>
    /// The same pass both loads and saves: each Perform call takes the current value, a key and a
    /// default, and its result is assigned back. Window frames go under keys built as "Window" plus
    /// the index, so index 2 uses "Window2".
    /// </summary>
    protected override void DoPerformOperation(DictionaryOperation op, bool recursive) {
        GenericAttribute mkfunc1(Rectangle rect) => new StringAttribute(rect.ToShortString(), false);
        Rectangle mkFunc2(GenericAttribute? attr, int i) => DecodeWindowFrame(attr?.PayloadString(null));
        _WindowFrames = op.PerformList(_WindowFrames, mkfunc1, mkFunc2, i => "Window" + i, 10, null);

        TrailingZeroes = op.PerformBool(TrailingZeroes, TrailingZeroesKey, false);
        CommasInNumbers = op.PerformBool(CommasInNumbers, CommasInNumbersKey, true);
        EngineeringNotation = op.PerformBool(EngineeringNotation, EngineeringNotationKey, false);

        #region Simple values

        // The output mode is stored as its enum name, and the default enum value's name is used
        // when the key is missing.
        var mode = op.PerformString(InputOutputMode.ToString(), OutputFormKey, () => default(InputOutputMode).ToString());
        InputOutputMode = InputOutputModeAdditions.FromString(mode);
        DisplayDigits = op.PerformInt(DisplayDigits, DisplayDigitsKey, 8);
        ProgrammableKeysEnabled = op.PerformBool(ProgrammableKeysEnabled, ProgrammableKeysEnabledKey, false);
        SigFigs = op.PerformBool(SigFigs, SigFigsKey, false);
        // Enum settings are stored as ints and cast back, so the stored number depends on the
        // enum's underlying values.
        HistoryFormat = (CalculatorExpressionFormat)op.PerformInt((int)HistoryFormat, HistoryFormatKey, (int)GetDefaultHistoryFormat());

        MaxDigitsForDecimalNotation = op.PerformInt(MaxDigitsForDecimalNotation, MaxDigitsForDecimalNotationKey, 10);
        MaxDigitsForExact = op.PerformInt(MaxDigitsForExact, MaxDigitsForExactKey, 1000);
        MinPowerOfTenForDecimal = op.PerformInt(MinPowerOfTenForDecimal, MinPowerOfTenForDecimalNotationKey, -3);
        CalculatorMode = (CalculatorMode)op.PerformInt((int)CalculatorMode, CalculatorModeKey, (int)default(CalculatorMode));

        #endregion

        #region Child stuff

        // Make sure these get initialized even if nothing else references them
        _ = ComplexNumberSettings;
        // Touching both properties ensures the child objects exist before the recursive pass and
        // before GetChildSettings enumerates them.
        _ = MatrixSettings;
        // Only a recursive operation reaches the child settings and the programmable lookups; a
        // non-recursive one handles just this object's own values.
        if(recursive) {
            foreach(IDictionaryOperationTarget c in GetChildSettings()) {
                c.PerformOperation(op, recursive);
            }
            HandleLookups(op);
        }
        #endregion

        // These last three go through their property setters, so a changed idle timer state
        // updates the operating system and a changed keyboard type can post its notification.
        IdleTimerState = (IdleTimerState)op.PerformInt((int)IdleTimerState, IdleTimerStateKey, (int)WJOperatingSystem.Current.DefaultIdleTimerState());
        AngleMode = (AngleMode)op.PerformInt((int)AngleMode, AngleModeKey, (int)default(AngleMode));
        PortraitKeyboardType = (KeyboardWidth)op.PerformInt((int)PortraitKeyboardType, PortraitKeyboardTypeKey, (int)SettingsDefaults.GetDefaultPortraitKeyboardMode());
        // The global loaded flag is set after every operation, whether it loads or saves.
        SettingsState.SettingsAreLoaded = true;
    }

    #endregion

    #region Child Settings ------------------------------------------------------------------------------------

    /// <summary>
    /// Yields the child settings in a fixed order: complex numbers, then matrices, then graphs.
    /// </summary>
    public IEnumerable<DictionaryOperationTarget> GetChildSettings() {
        yield return ComplexNumberSettings;
        yield return MatrixSettings;
        yield return GraphSettings!;
    }
    internal MatrixSettings MatrixSettings { get; set; } = new MatrixSettings();
    internal GraphSettings GraphSettings { get; set; } = new GraphSettings();
    internal ComplexNumberSettings ComplexNumberSettings { get; set; } = new ComplexNumberSettings();
    internal ProgrammableInsertCommandLookups ProgrammableInsertCommandLookups { get; set; } = new ProgrammableInsertCommandLookups();

    #endregion

    #region JSON shit -------------------------------------------------------------------------------------------

    /// <summary>
    /// Kept private so that outside code creates instances through New, which always runs a setup
    /// type on the new instance.
    /// </summary>
    Settings() { }

    #endregion

    public static Settings New(SettingsSetupType setup) {
        var settings = new Settings();
        setup.Setup(settings);
        return settings;
    }

    /// <summary>
    /// Copies by saving the other instance to a fresh free table and loading from it, so only what
    /// DoPerformOperation persists is copied; other state, such as the lock object, is new.
    /// </summary>
    public Settings(Settings other) {
        var table = KeyValueTables.CreateFree();
        other.SaveToTable(table, true, false);
        LoadFromTable(table, true);
    }

    public object LoadLockObject = new object();

}

static class SettingsAdditions {
    public static Color CalculatorHistoryBackgroundColor() { return Color.Black; }
    public static Color CalculatorHistoryTextColor() { return Color.White; }
    public static Color CalculatorKeyboardBackgroundColor() { return Color.Black; }
    public static Color CalculatorCurrentExpressionTextColor() { return Color.White; }
    public static Color CalculatorButtonTextColor() { return Color.White; }

    /// <summary>
    /// Gathers the display-related settings, plus the complex number rounding threshold, into a
    /// single options object in the order the factory expects.
    /// </summary>
    public static DecimalDisplayOptions GetDecimalDisplayOptions(this Settings s) {
        var complex = s.ComplexNumberSettings;

        bool useDigitGroups = s.CommasInNumbers;
        int suggestedDigits = s.DisplayDigits;
        bool trailingZeroes = s.TrailingZeroes;
        var roundZeroToThisClose = complex.GetComplexRoundingThreshhold();
        return DecimalDisplayOptionsFactory.Create(suggestedDigits,
            s.MaxDigitsForDecimalNotation, s.MaxDigitsForExact,
            s.MinPowerOfTenForDecimal, s.EngineeringNotation, useDigitGroups, trailingZeroes, s.SigFigs,
            roundZeroToThisClose);
    }
    public static NumberDisplaySettings GetNumberDisplaySettings(this Settings s) {
        var decimalOptions = s.GetDecimalDisplayOptions();
        return NumberDisplaySettingsFactory.Create(s.DefaultOutputForm, decimalOptions);
    }
    /// <summary>
    /// A non-null form replaces the default output form; null keeps the default taken from
    /// InputOutputMode.
    /// </summary>
    public static NumberDisplaySettings GetNumberDisplaySettings(this Settings s, IWrapperFunction? form) {
        var settings = s.GetNumberDisplaySettings();
        if(form != null) { settings.OutputForm = form; }
        return settings;
    }
    /// <summary>
    /// Uses the owner's OutputForm attribute when there is one and it is an IWrapperFunction;
    /// otherwise it falls back to the default form.
    /// </summary>
    public static NumberDisplaySettings GetNumberDisplaySettings(this Settings s, IAttributeCollection? collectionOwner) {
        var form = collectionOwner?.GetAttributes(false)
            ?.OutputForm;
        return GetNumberDisplaySettings(s, form as IWrapperFunction);

    }
}
}

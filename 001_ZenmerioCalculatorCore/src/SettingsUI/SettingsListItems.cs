/*
 * Builds the rows of the calculator's settings screens. Each row factory wraps a getter and setter
 * over a live Settings or GlobalCalculatorSettings object, so the list reads and writes those
 * settings directly; picker rows turn the chosen index into the stored value, often by a direct
 * enum cast or an offset. Some factories return null when a platform or edition condition fails.
 * The two Get...RowsForModel methods put the sections together through IListItemCaching, keyed by
 * string, and their lists can hold null entries for rows that were skipped. ReversibleReset builds
 * a tappable row whose text and hint follow the resettable's current state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Navigation;
using Zenmerio.Common.Notifications;
using static Zenmerio.Common.CommonFonts;
using NC=Zenmerio.Common.Graphics.IStylableAdditions;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    static class SettingsListItems
    {
        public static IListItem ConfirmationSettingsListItem(string rowText, string confirmationText, Action action)
        {
            // The confirmation screen is built inside a factory lambda, so the context is made
            // when the row is opened, not when the row is created.
            return ListItems.PushContext(rowText, () => new ConfirmationScreenContext(confirmationText, action));
        }

        /// <summary>
        /// The picked index is cast straight to CalculatorExpressionFormat, so the model list order
        /// must match the enum's numeric values: index 0 is the superscript layout and index 1 is
        /// the linear caret form.
        /// </summary>
        public static IListItem ExpressionFormatRow(Settings s, IGetWindowModel window)
        {
            var defaultExpr = new TextWithHint("2\u200A\u00B3", "Long expressions will always use linear layout");
            var linearExpr = new TextWithHint("2^3");
            var modes = new List<IDrawerModel> { defaultExpr, linearExpr };
            return ListItems.KeyValue(ListPickModels.FromDrawerModels(
                      () => (int)s.HistoryFormat,
                      (int n) => s.HistoryFormat = (CalculatorExpressionFormat)n,
                      "History format",
                      modes));
        }

        public static IListItem ContactRow()
        {
            string email = PlatformApp.Current.GetContactEmail();
            // Returns null when the platform gives no contact email, so whoever places this row
            // must accept a null entry.
            return email != null ? ListItems.Text("Contact us at " + email) : null;
        }

        public static IListItem TabletKeyboardSettingsListItem(Settings settings)
        {
            // The index is cast to KeyboardWidth, so this order (Large, Medium, Small) must match
            // that enum's values 0, 1 and 2.
            List<string> keyboardSizeNames = new List<string> { "Large", "Medium", "Small" };
            return ListItems.KeyValue(
               ListPickModels.FromStrings(
                   () => (int)settings.PortraitKeyboardType,
                   (int s) => settings.PortraitKeyboardType = (KeyboardWidth)s,
                   "Portrait Keyboard",
                   keyboardSizeNames));
        }

        public static IListItem KeyboardClicksListItem(GlobalCalculatorSettings g)
        {
            const string buttonClickSoundsSettingsRowText = "Button click sounds";
            return ListItems.Boolean(
                () => g.ButtonClickSoundEnabled,
                (bool boolSetting) => g.ButtonClickSoundEnabled = boolSetting,
                buttonClickSoundsSettingsRowText);
        }

        public static IListItem KeyboardTypeListItem(Settings settings)
        {
            // These three entries map by index to CalculatorMode values 0, 1 and 2 through the
            // cast in the setter below, so their order must follow the enum.
            var models = new List<IDrawerModel>
                {
                    DrawerModels.SettingsText("Calculator"),
                    DrawerModels.SettingsText("Matrices"),
                    new TextWithHint(()=>"Derivatives",()=>"Extremely limited answer simplification. Won't simplify \"x*x\" to \"x\u200A\u00B2\", for example. Additionally, this mode does not turn the calculator into a computer algebra system, despite appearances to the contrary."),
                };
            return ListItems.KeyValue(ListPickModels.FromDrawerModels(() => (int)settings.CalculatorMode, (int n) =>
            {
                settings.CalculatorMode = (CalculatorMode)n;
                // Posted after the mode is stored, so listeners reading settings see the new
                // keyboard type: the calculator screen reloads on SettingsChanged from its
                // settings (it was posted as KeyboardTypeChanged, which nothing observes).
                WJNotificationCenter.DefaultCenter.Post(NotificationKey.SettingsChanged, settings);
            }, "Keyboard Type", models));
        }

        public static IListItem GraphcalcFileFormatRow()
        {
            return ListItems.PushContext("About .graphcalc files", SpecificTextScreenContexts.AboutGraphcalcFormat);
        }

        public static IListItem SectionTitleRow(string text)
        {
            return ListItems.SectionTitle(text);
        }

        public static IListItem CalculatorSectionTitleRow()
        {
            return SectionTitleRow("Calculator");
        }

        public static IListItem KeyboardSectionTitleRow()
        {
            return SectionTitleRow("Keyboard");
        }

        /// <summary>
        /// Cached under the key "Administrative title" although the heading it shows reads
        /// "Contact".
        /// </summary>
        public static IListItem AdministrativeTitleRow(IListItemCaching cache)
        {
            return cache.GetOrCreateListItem("Administrative title", () => SectionTitleRow("Contact"));
        }

        private static string ScientificOrEngineeringString(Settings s)
        {
            return s.EngineeringNotation ? "Engineering" : "Scientific";
        }

        public static IListItem ScientificOrEngineeringNotationRow(Settings s)
        {
            // Index 0 means scientific (EngineeringNotation false) and index 1 means engineering
            // (true), converted by ToInt and ToBool.
            var sci = new TextWithHint("Scientific", "i.e. 150 million = 1.5E8");
            var eng = new TextWithHint("Engineering", "i.e. 150 million = 150E6");
            var models = new List<TextWithHint> { sci, eng };
            return ListItems.KeyValue(ListPickModels.FromDrawerModels(() => s.EngineeringNotation.ToInt(),
                                              (int n) => s.EngineeringNotation = n.ToBool(),
                                              "Large number notation", models));
        }

        /// <summary>
        /// Builds the label for one changeover choice: 10 to the power n shown as a plain decimal,
        /// then a slash, then the same value in scientific or engineering form. The decimal side is
        /// asked for int.MaxValue places.
        /// </summary>
        static string NotationChangeoverString(int n, bool engineeringNotation)
        {
            double x = Math.Pow(10.0, n);
            string decimalString = NumberFormatAdditions.DisplayString(x, DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(int.MaxValue));
            var options = engineeringNotation ? DecimalDisplayOptionsFactory.Engineering : DecimalDisplayOptionsFactory.Scientific;
            string otherString = NumberFormatAdditions.DisplayString(x, options);
            return String.Format("{0}/{1}", decimalString, otherString);
        }

        /// <summary>
        /// Yields one label per exponent from start to end with both ends included, counting up or
        /// down as needed. For example, (1, 15) gives 15 labels and (0, -12) gives 13 labels for
        /// exponents 0, -1, …, -12.
        /// </summary>
        static IEnumerable<string> NotationChangeoverStrings(int start, int end, bool engineeringNotation)
        {
            if (end >= start)
            {
                for (int i = start; i <= end; i++)
                {
                    yield return NotationChangeoverString(i, engineeringNotation);
                }
            }
            else
            {
                for (int i = start; i >= end; i--)
                {
                    yield return NotationChangeoverString(i, engineeringNotation);
                }
            }
        }

        /// <summary>
        /// List index i shows the label for 10^(i+1) and stores i+1. Picking the first entry (10^1)
        /// stores 1, and the last (10^15) stores 15; the getter subtracts 1 to find the index
        /// again.
        /// </summary>
        public static IListItem BigNumberChangeoverRow(Settings s)
        {
            string s1 = "Use above";
            // The notation flag is read once here, so the labels keep the notation that was in
            // force when the row was built.
            var engineering = s.EngineeringNotation;
            var strings = NotationChangeoverStrings(1, 15, engineering);
            return ListItems.KeyValue(
                ListPickModels.FromStrings(() => s.MaxDigitsForDecimalNotation - 1,
                                   (int n) => s.MaxDigitsForDecimalNotation = n + 1,
                                   s1, strings));
        }

        /// <summary>
        /// List index i shows the label for 10^-i and stores -i. For example, index 3 (10^-3)
        /// stores MinPowerOfTenForDecimal = -3, and the getter negates it back to 3.
        /// </summary>
        public static IListItem SmallNumberChangeoverRow(Settings s)
        {
            string s1 = "Use below";
            var engineering = s.EngineeringNotation;
            var strings = NotationChangeoverStrings(0, -12, engineering);
            return ListItems.KeyValue(
                ListPickModels.FromStrings(() => -1 * s.MinPowerOfTenForDecimal,
                                   (int n) => s.MinPowerOfTenForDecimal = -n,
                                   s1, strings));
        }

        public static IListItem TrailingZeroesRow(Settings settings)
        {
            return ListItems.Boolean(() => settings.TrailingZeroes,
                                     (bool s) => settings.TrailingZeroes = s,
                                     "Trailing Zeroes");
        }

        public static IListItem DisplayDigitsRow(Settings settings)
        {
            return ListItems.KeyValue(
                ListPickModels.FromIntegers(() => settings.DisplayDigits, (int i) => settings.DisplayDigits = i, "Display Decimal Places", 0, 15));
        }

        public static IListItem CommasRow(Settings settings)
        {
            const string commamRowText = "Commas in Numbers";
            return ListItems.Boolean(() => settings.CommasInNumbers,
                                     (bool s) => settings.CommasInNumbers = s,
                                     commamRowText);
        }

        public static IListItem InputOutputModeRow(Settings settings)
        {
            var models = OutputForms.GetDrawerModelList();
            var row = ListItems.KeyValue(
                ListPickModels.FromDrawerModels(() => (int)settings.InputOutputMode, (int i) =>
                                       settings.InputOutputMode = (InputOutputMode)i,
                "Output Form", models));
            // The info button pushes the output-form help text with the title "Output Forms", next
            // to the picker.
            row.SetAccessoryType(AccessoryType.InfoButton);
            row.SetAccessoryAction((IScreenContext ctx) => ctx.Push(TextScreenContexts.FromAppProvider("Help.Misc.CalculatorOutputForm.txt", new[] { "Output Forms" }), false));
            return row;
        }

        private static string GetMaxDigitsHint(Settings settings)
        {
            // Values above 2000 swap the default hint for a note that the digits are also kept in
            // the .graphcalc file.
            if (settings.MaxDigitsForExact > 2000)
            {
                return "Digits also in .graphcalc file.";
            }
            return "default = 1000";
        }

        public static IListItem MaxDigitsForExactCalculationsRow(Settings settings)
        {
            // The hint is given as a lambda so it is worked out again from the current
            // MaxDigitsForExact and switches once the value passes 2000.
            return ListItems.Integer(() => settings.MaxDigitsForExact,
                                     (int n) => settings.MaxDigitsForExact = n,
                                     new TextWithHint(() => "Max displayed digits for exact calculations", () => GetMaxDigitsHint(settings)),
                                     "100,000");
        }

        public static IListItem AnglesRow(Settings settings)
        {
            // Enum.GetNames lists names in the order of their underlying values, and the index is
            // cast back to AngleMode. This holds only while AngleMode values run 0, 1, 2… with no
            // gaps.
            var angles = Enum.GetNames(typeof(AngleMode)).ToList();
            return ListItems.KeyValue(ListPickModels.FromStrings(() => (int)settings.AngleMode,
                                              (int s) => settings.AngleMode = (AngleMode)s, "Angles", angles));
        }

        public static IListItem SigFigsRow(Settings settings)
        {
            // Unlike InputOutputModeRow, the info accessory type is passed to ListItems.Boolean
            // here, and only the action is attached afterwards.
            var row = ListItems.Boolean(() => settings.SigFigs, (bool b) => settings.SigFigs = b, "Sig Figs", AccessoryType.InfoButton);
            row.SetAccessoryAction((IScreenContext ctx0) => ctx0.Push(TextScreenContexts.FromAppProvider("Help.Misc.SigFigs.txt", new[] { "Sig Figs" }), false));
            return row;
        }

        public static IListItem PushNotationContext(Settings settings)
        {
            // The title is a lambda, so the row shows whichever notation is current, including
            // changes made in the pushed screen. The hint is always empty.
            var title = new TextWithHint(() => settings.EngineeringNotation ? "Engineering notation" : "Scientific notation", () => "");
            var row = ListItems.Drawer<TextWithHint>(title);
            row.SetAccessoryType(AccessoryType.Submenu);
            // Selecting the row pushes a ScientificNotationSettingsContext built with the parent
            // window context and the same Settings object.
            row.SetSelectionAction(ContextActions.Push<IWindowScreenContext>((IWindowScreenContext parent) => new ScientificNotationSettingsContext(parent, settings)));
            return row;
        }

        public static IListItem DecimalDigitsRow(Settings settings)
        {
            // Unlike BigNumberChangeoverRow, this picker stores the chosen integer from 0 through
            // 15 as it is, with no offset.
            return ListItems.KeyValue(
                ListPickModels.FromIntegers(
                () => settings.MaxDigitsForDecimalNotation,
                (int i) => settings.MaxDigitsForDecimalNotation = i,
                "Max Digits for Decimal Notation",
                0,
                15));
        }

        public static IListItem ProgrammableKeysSettingsListItem(Settings settings)
        {
            var row = ListItems.Boolean(() => settings.ProgrammableKeysEnabled,
                                          (bool b) => settings.ProgrammableKeysEnabled = b,
                                          "Programmable Keys",
                                          AccessoryType.InfoButton);
            row.SetAccessoryAction((IScreenContext ctx) => ctx.Push(TextScreenContexts.FromAppProvider("Help.Misc.ProgrammableKeys.txt", new[] { "Programmable keys" }), false));
            return row;
        }

        private static IEnumerable<TextWithHint> FontSettingTWHEnumerable()
        {
            // Yields 13 entries for font settings -3 through 9; only setting 0 is labelled as the
            // default. Each sample "2+3" is drawn at that setting's font scale.
            for (int fontScaleSetting = -3; fontScaleSetting < 10; fontScaleSetting++)
            {
                var settingDescription = fontScaleSetting == 0 ? "2+3 (default)" : "2+3";
                yield return new TextWithHint(settingDescription, null, FontScaleForSetting(fontScaleSetting), null);
            }
        }
        /// <summary>
        /// Must equal the loop start in FontSettingTWHEnumerable, because FontSizeRow turns list
        /// index i into setting i + MinFontSize. For example, index 0 is -3 and index 3 is the
        /// default 0.
        /// </summary>
        const int MinFontSize = -3;
        public static IListItem FontSizeRow(GlobalCalculatorSettings settings)
        {
            var descriptions = FontSettingTWHEnumerable();
            return ListItems.KeyValue(ListPickModels.FromDrawerModels(() => settings.FontSizeMode - MinFontSize,
                                                                      i => settings.FontSizeMode = i + MinFontSize,
                                                                      "Font Size", descriptions));
        }

        public static IListItem DeveloperRow()
        {
            // The row is cast to DrawerModelListItem to reach its drawer model and give it 0.3 cm
            // proportional padding. If PushContext returned another type, this cast would throw.
            var row = ((IListItem)ListItems.PushContext("Developer Options", (IWindowScreenContext parent) => new DeveloperOptionsContext(parent)));
            ((IStylable)((DrawerModelListItem)row).GetDrawerModel()).SetStyleSheetPaddingQ(ThicknessF.ProportionalThicknessCM(.3f));
            return row;
        }

        public static IListItem DebugConsoleRow()
        {
            // The console model is read once outside the lambda, so every console opened from this
            // row shares the same model.
            var model = DebugConsoleModels.Default;
            return ListItems.PushContext("Debug console", (IWindowScreenContext parent) => new DebugConsoleContext(model));
        }

        public static IListItem PaidVersionTitleRow()
        {
            return SectionTitleRow("Pro Upgrade");
        }

        public static IListItem PaidVersionRow()
        {
            // The pro-upgrade purchase model is looked up once when the row is built and then
            // reused each time the purchase screen is created.
            var upgradeName = PlatformCalculatorAppConvenience.GetProUpgradePurchaseModel(CalculatorAppEnvironment.GetPlatformCalculatorApp());
            return ListItems.PushContext("Paid Version", () => PurchaseScreenContexts.Create(upgradeName));
        }

        public static IListItem ReversibleReset(IReversibleReset resettable, string name, object notificationKey, bool resetRecursively, bool nameIsPlural = true, string initialHint = "", bool nullIfResetStateIsDefaultValues = true)
        {
            // When the target is already at default values and nullIfResetStateIsDefaultValues is
            // true, no row is made and the caller gets null.
            if (resettable.GetResetState(resetRecursively) == ReversibleResetState.DefaultValues
                && nullIfResetStateIsDefaultValues)
            {
                return null;
            }
            // Picks the verb for the texts below: with nameIsPlural true a name such as "Settings"
            // gives "Settings have been reset.", otherwise "has".
            var verb = nameIsPlural ? "have" : "has";
            var tapVerb = WJOperatingSystem.Current.TapVerb(true);
            // Both texts are lambdas that ask for the reset state each time they are read.
            // ChangedSettings shows "<tap verb> to reset <name>" with initialHint as the hint;
            // AlreadyReset shows "<name> have been reset." with "<tap verb> to undo";
            // DefaultValues has an empty hint.
            var titleHWH = new TextWithHint(() =>
            {
                switch (resettable.GetResetState(resetRecursively))
                {
                    case ReversibleResetState.ChangedSettings:
                        return String.Format("{0} to reset {1}", tapVerb, name);
                    case ReversibleResetState.AlreadyReset:
                        return String.Format("{0} {1} been reset.", name, verb);
                    case ReversibleResetState.DefaultValues:
                        return String.Format("{0} {1} default values", name, verb);
                    default:
                        return "Unknown state";
                }
            }, () =>
            {
                switch (resettable.GetResetState(resetRecursively))
                {
                    case ReversibleResetState.AlreadyReset:
                        return tapVerb + " to undo";
                    case ReversibleResetState.ChangedSettings:
                        return initialHint;
                    case ReversibleResetState.DefaultValues:
                        return "";
                    default:
                        return "";
                }
            });
            IListItem r = ListItems.Drawer(titleHWH);
            r.SetSelectionAction(() =>
            {
                // Toggles the reset state first, so the invalidation and the notification that
                // follow see the new state.
                resettable.ToggleResetState(resetRecursively);
                // The row's text comes only from the state lambdas above, so the row is
                // invalidated here to redraw it with the new state at once.
                r.TryInvalidateElement(InvalidationType.All, true);
                if (notificationKey != null)
                {
                    // notificationKey is typed object but cast to NotificationKey here, so any
                    // non-null value passed must be a NotificationKey or the cast throws.
                    WJNotificationCenter.DefaultCenter.Post((NotificationKey)notificationKey);
                }
            });
            return r;
        }

        public static IListItem FunctionKeysRow(GlobalCalculatorSettings g)
        {
            IListItem r = null;
            // The row is built only when the platform might be mobile; otherwise the method
            // returns null.
            if (WJOperatingSystem.Current.IsMobileFuzzy().CouldBeTrue())
            {
                var drillDownHWH = new TextWithHint("Drill down", "default");
                var evaluateHWH = new TextWithHint("Widget", "double tap to drill");
                var models = new List<IDrawerModel> { drillDownHWH, evaluateHWH };
                // Index 0 (drill down) and index 1 (widget) are cast straight to
                // FunctionKeysBehavior.
                Func<int> getN = () => (int)g.FunctionKeysSingleTapBehavior;
                Action<int> setN = (n) => g.FunctionKeysSingleTapBehavior = (FunctionKeysBehavior)n;
                r = ListItems.KeyValue(ListPickModels.FromDrawerModels(getN, setN, "Func/Cnst/Trig keys", models));
            }
            return r;
        }

        public static IListItem GetOrCreateDisplayDigitsItem(IListItemCaching cache, Settings s)
        {
            return cache.GetOrCreateListItem("Display digits", () => DisplayDigitsRow(s));
        }

        public static List<IListItem> GetKeyboardRowsForModel(IListItemCaching cache, Settings s)
        {
            // Keyboard rows such as function keys and click sounds write to the shared
            // GlobalCalculatorSettings.G instance, while the other rows write to the passed
            // Settings.
            var g = GlobalCalculatorSettings.G;
            var keyboardTitleRow = cache.GetOrCreateListItem("Keyboard", () => KeyboardSectionTitleRow());
            var funcKeyRow = cache.GetOrCreateListItem("Function keys", () => FunctionKeysRow(g));
            var programmableKeysRow = cache.GetOrCreateListItem("Programmable Keys", () => ProgrammableKeysSettingsListItem(s));
            // The portrait keyboard, keyboard type and click sound rows are each added only under
            // their own condition and are left null otherwise.
            var tabletKeyboardRow = CalculatorSettingsContext.AllowsSettingOfPortraitKeyboard ? cache.GetOrCreateListItem("Portrait keyboard", () => TabletKeyboardSettingsListItem(s)) : null;
            var keyboardTypeRow = CalculatorAppEnvironment.IsProCalculator() ? cache.GetOrCreateListItem("Keyboard type", () => KeyboardTypeListItem(s)) : null;
            // The click sound row is made only when PlayClickSound(null) returns true.
            var clickKeysRow = WJOperatingSystem.Current.PlayClickSound(null) ? cache.GetOrCreateListItem("Key click sounds", () => KeyboardClicksListItem(g)) : null;
            // The list order, not the order of creation, sets the display order: the keyboard type
            // row comes second even though it is built later. Null entries stay in place.
            return new List<IListItem> { keyboardTitleRow, keyboardTypeRow, funcKeyRow,
                programmableKeysRow, tabletKeyboardRow, clickKeysRow };
        }
        public static List<IListItem> GetCalculatorRowsForModel(IListItemCaching cache, IGetWindowModel window, Settings s)
        {
            var g = GlobalCalculatorSettings.G;
            // The help row is not cached and is made again on each call; the null-conditional
            // leaves it null when the app gives no help location.
            var helpRow = CalculatorAppEnvironment.GetPlatformCalculatorApp().GetHelpLocation()?.CreateHelpListItem();
            var calculatorTitleRow = cache.GetOrCreateListItem("Calculator title", CalculatorSectionTitleRow);
            var anglesRow = cache.GetOrCreateListItem("Calculator angles", () => AnglesRow(s));
            var trailingZeroes = cache.GetOrCreateListItem("Trailing zeroes", () => TrailingZeroesRow(s));
            var displayDigits = GetOrCreateDisplayDigitsItem(cache, s);
            var scientificOrEngineering = cache.GetOrCreateListItem("Scientific or engineering notation", () => PushNotationContext(s));
            var commasInNumbers = cache.GetOrCreateListItem("Commas in numbers", () => CommasRow(s));
            var outputForm = cache.GetOrCreateListItem("Output form", () => InputOutputModeRow(s));
            var expressionFormat = cache.GetOrCreateListItem("Output formatting", () => ExpressionFormatRow(s, window));
            var precision = cache.GetOrCreateListItem("Max digits for exact", () => MaxDigitsForExactCalculationsRow(s));
            var sigFigs = cache.GetOrCreateListItem("Sig Figs", () => SigFigsRow(s));
            var fontsize = cache.GetOrCreateListItem("Font size user setting", () => FontSizeRow(g));
            // Display order differs from creation order here too: precision comes before
            // expression format. helpRow may be null in this list.
            var r = new List<IListItem> {
                calculatorTitleRow, helpRow, anglesRow, trailingZeroes, displayDigits, scientificOrEngineering, commasInNumbers, outputForm, precision, expressionFormat, sigFigs, fontsize
            };
            // Platform-specific rows from the app are added after the shared calculator rows,
            // sharing the same cache and Settings.
            var plat = CalculatorAppEnvironment.GetPlatformCalculatorApp().PlatformSettingsListItems(cache, s);
            r.AddRange(plat);
            return r;
        }
    }
}

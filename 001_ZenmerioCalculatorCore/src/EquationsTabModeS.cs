/*
 * Defines the equation-tab modes as an abstract base whose subclasses supply an enum, an encoding
 * string and lists of titles, variable names and function names, plus overridable behaviors that
 * have defaults. The static EquationsTabModes class holds one shared instance of each mode and
 * builds ordered lists of them on first use. The free-version list is filtered from the full list
 * by RequiresComplexNumbers, and the current-version list chooses between the two based on whether
 * the app is the pro calculator. Modes convert to and from strings through their encodings, and to
 * and from ints through their position in the current-version list.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;

using Zenmerio.Common.Contexts;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
/// <summary>
/// A class defining behaviors of the kinds of functions you can use.  If we decide to introduce some kind
/// of brand new one, all we have to do is add it here and what it does can branch off from there.
/// </summary>
public abstract class EquationsTabMode : IGetEncoding {

    #region Abstract members /////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Returns an enum that you can use to get back this mode, for the sake of 
    /// code branches that want to behave differently for different EquationsTabModes
    /// </summary>
    public abstract EquationsTabModeEnum GetModeEnum();

    public abstract UserExpressionType ExpressionType { get; }

    /// <summary>
    /// The encoding is the key that EquationsTabModes.FromString matches against, so each mode in
    /// AllModes needs a distinct value for the lookup to be unambiguous.
    /// </summary>
    public abstract string GetEncoding();

    protected abstract IEnumerable<string> CreateContextTitles();

    protected abstract IEnumerable<string> CreateVariableNames();

    protected abstract IEnumerable<string> CreateFunctionNames();

    #endregion

    #region Behaviors /////////////////////////////////////////////

    public virtual bool HasEditableTitle() { return false; }
    //in complex-view only, not the free version
    public virtual bool RequiresComplexNumbers() { return false; }

    /// <summary>
    /// The default entry text is built from the encoding by turning underscores into spaces and
    /// lowercasing, so an encoding of "A_B" is shown as "a b".
    /// </summary>
    protected virtual string GetListEntryText() { return GetEncoding().Replace("_", " ").ToLowerInvariant(); }
    protected virtual string? GetListEntryHint() { return null; }
    /// <summary>
    /// Pairs the one-line text with an optional hint; subclasses can change either part by
    /// overriding the two protected methods above instead of this one.
    /// </summary>
    public virtual TextWithHint GetListEntry() {
        var strOneLine = GetListEntryText();
        var hint = GetListEntryHint();
        return new TextWithHint(strOneLine, hint);
    }
    public virtual bool GraphsYAsAFunctionOfX() { return false; }

    #endregion

    #region Computed properties ////////////////////////////////////////////

    /// <summary>
    /// Caches whatever CreateContextTitles returns, once per instance. The sequence object itself
    /// is stored rather than copied into a list, so a deferred sequence still runs again on each
    /// enumeration.
    /// </summary>
    IEnumerable<string>? _ContextTitles { get; set; }
    public IEnumerable<string> GetContextTitles() {

        if(_ContextTitles == null) { _ContextTitles = CreateContextTitles(); }
        return _ContextTitles;
    }

    IEnumerable<string>? _VariableNames { get; set; }
    public IEnumerable<string> GetVariableNames() {

        if(_VariableNames == null) { _VariableNames = CreateVariableNames(); }
        return _VariableNames;
    }

    IEnumerable<string>? _FunctionNames { get; set; }
    public IEnumerable<string> GetFunctionNames() {

        if(_FunctionNames == null) { _FunctionNames = CreateFunctionNames(); }
        return _FunctionNames;
    }

    public virtual string? GetLeftButtonTitle() { return null; }
    #endregion

    /// <summary>
    /// The base has no keyboard group and throws, so a mode that is ever asked for its keyboard
    /// must override this.
    /// </summary>
    public virtual KeyboardGroup GetKeyboardGroup() { throw new BreakingException(); }
    /// <summary>
    /// By default, the screen a mode shows inside the equations tab is the wrapper's default
    /// context; the overload below picks the graph context of a graph-or-plot wrapper.
    /// </summary>
    public virtual IScreenContext GetScreenContext(EquationsTabWrapperContext wrapperContext) { return wrapperContext.DefaultContext; }
    public virtual IScreenContext GetScreenContext(GraphOrPlotScreenContext wrapperContext) { return wrapperContext.GraphContext; }
}

static class EquationsTabModes {

    #region Storage of these things in all their permutations -------------------------------------------

    /// <summary>
    /// Clearing the backing field makes AllModes rebuild its list on its next access.
    /// </summary>
    static void Reset() { _AllModes = null; }
    static List<EquationsTabMode>? _AllModes { get; set; }
    /// <summary>
    /// The order of this list matters: FromInt and ToInt use positions in it, or in the free list
    /// filtered from it. MyConstants is not included, so FromString never returns it.
    /// </summary>
    public static List<EquationsTabMode> AllModes {
        get {
            if(_AllModes == null) {
                _AllModes = new List<EquationsTabMode> {
                        Function
                        , Polar
                        , Parametric
                        , ImplicitFunctions
                        , Inequalities
                        , ComplexParametric
                        , GuessMyFunctionGame
                        , Stats
                    };
            }
            return _AllModes;
        }
    }
    static List<EquationsTabMode>? _FreeVersionModes { get; set; }
    /// <summary>
    /// Built once from AllModes, keeping only modes whose RequiresComplexNumbers is false, in their
    /// original order.
    /// </summary>
    public static List<EquationsTabMode> FreeVersionModes {
        get {
            if(_FreeVersionModes == null) {
                _FreeVersionModes = AllModes
                    .Where(mode => !mode.RequiresComplexNumbers())
                    .ToList();
            }
            return _FreeVersionModes;
        }
    }
    /// <summary>
    /// Chooses the list on each call. When any mode is filtered out, the same index can name
    /// different modes in the free and pro versions.
    /// </summary>
    public static List<EquationsTabMode> AllModesCurrentVersion {
        get {
            if(!CalculatorAppEnvironment.IsProCalculator()) { return FreeVersionModes; }
            return AllModes;
        }
    }
    /// <summary>
    /// Compares s against every mode's encoding without stopping early, so if two modes shared an
    /// encoding the later one in AllModes would win. It returns null when nothing matches.
    /// </summary>
    public static EquationsTabMode? FromString(string s) {
        var allModes = AllModes;
        EquationsTabMode? value = null;
        foreach(var mode in allModes) {
            var encoding = mode.GetEncoding();
            if(s == encoding) { value = mode; }
        }
        return value;
    }

    /// <summary>
    /// An index outside the current-version list, such as -1 or Count, falls back to Function
    /// instead of throwing.
    /// </summary>
    public static EquationsTabMode FromInt(int i) {
        var mode = Function;
        var allModes = AllModesCurrentVersion;
        if(i >= 0 && i < allModes.Count) { mode = allModes[i]; }
        return mode;
    }

    /// <summary>
    /// Gives -1 for a mode that is not in the current-version list, for example MyConstants or a
    /// mode filtered out of the free version. FromInt turns that -1 back into Function.
    /// </summary>
    public static int ToInt(this EquationsTabMode mode) {
        return AllModesCurrentVersion.IndexOf(mode);
    }
    #endregion

    #region Predefined modes references

    /// <summary>
    /// These single instances are what the lists hold, so the mode lists can compare modes by
    /// reference.
    /// </summary>
    public static EquationsTabMode Function { get; } = new SpecificEquationsTabModes.FunctionMode();
    public static EquationsTabMode Parametric { get; } = new SpecificEquationsTabModes.ParametricMode();
    public static EquationsTabMode ImplicitFunctions { get; } = new SpecificEquationsTabModes.ImplicitFunctionMode();
    public static EquationsTabMode GuessMyFunctionGame { get; } = new SpecificEquationsTabModes.GuessMyFunctionGameMode();
    public static EquationsTabMode Inequalities { get; } = new SpecificEquationsTabModes.InequalityMode();
    public static EquationsTabMode ComplexParametric { get; } = new SpecificEquationsTabModes.ComplexParametricMode();
    public static EquationsTabMode MyConstants { get; } = new SpecificEquationsTabModes.MyConstantsMode();
    public static EquationsTabMode Stats { get; } = new SpecificEquationsTabModes.StatsMode();
    public static EquationsTabMode Polar { get; } = new SpecificEquationsTabModes.PolarMode();

    #endregion

}
}

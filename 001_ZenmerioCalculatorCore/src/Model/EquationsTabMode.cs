/*
 * Describes each kind of entry the equations tab can hold. An abstract base supplies list text,
 * cached name lists and default screen selection. Each subclass fixes its mode's expression type,
 * enum value, encoding string, hint, context titles, function and variable names, and keyboard
 * group. The list entry title is derived from the encoding. Context titles, variable names and
 * function names are built on first request and then reused. Each mode picks which screen context
 * of a wrapper it shows, defaulting to the wrapper's default or graph context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;

using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;

namespace Zenmerio.Calculator.Core.Model
{
  /// <summary>
  /// Subclasses must supply their identity and the three name lists. The remaining members have
  /// defaults that a mode overrides where its screen, keyboard or list entry differs.
  /// </summary>
  internal abstract class EquationsTabMode
  {
    public abstract EquationsTabModeEnum GetModeEnum();

    /// <summary>
    /// Of the modes here, only complex parametric returns true.
    /// </summary>
    public virtual bool RequiresComplexNumbers() { return false; }

    public abstract UserExpressionType ExpressionType { get; }

    public abstract String GetEncoding();

    protected abstract IEnumerable<String> CreateContextTitles();

    protected abstract IEnumerable<String> CreateVariableNames();

    protected abstract IEnumerable<String> CreateFunctionNames();




    /// <summary>
    /// Underscores become spaces and the text is lower-cased, so "Implicit_Function" becomes
    /// "implicit function" and "Guess_My_Function_Game" becomes "guess my function game".
    /// </summary>
    protected virtual string GetListEntryText()
    {
      var encoding = GetEncoding();
      var title = encoding.Replace("_", " ").ToLowerInvariant();
      return title;
    }

    /// <summary>
    /// Null means no hint. Of the modes here, only MyConstantsMode keeps this default.
    /// </summary>
    protected virtual string GetListEntryHint()
    {
      return null;
    }

    public virtual TextWithHint GetListEntry()
    {
      var title = GetListEntryText();
      var hint = GetListEntryHint();
      return new TextWithHint(title, hint);
    }

    public virtual bool GraphsYAsAFunctionOfX() { return false; }




    /// <summary>
    /// Filled on the first GetContextTitles call. A null from CreateContextTitles is not kept, so
    /// it would be rebuilt on the next call.
    /// </summary>
    private IEnumerable<String> _ContextTitles { get; set; }

    public IEnumerable<String> GetContextTitles()
    {
      if(_ContextTitles == null) _ContextTitles = CreateContextTitles();
      return _ContextTitles;
    }

    private IEnumerable<String> _VariableNames { get; set; }

    public IEnumerable<String> GetVariableNames()
    {
      // For StatsMode this throws, because its CreateVariableNames throws and nothing is cached.
      if (_VariableNames == null) _VariableNames = CreateVariableNames();
      return _VariableNames;
    }

    private IEnumerable<String> _FunctionNames { get; set; }

    public IEnumerable<String> GetFunctionNames()
    {
      // StatsMode also throws here, for the same reason.
      if (_FunctionNames == null) _FunctionNames = CreateFunctionNames();
      return _FunctionNames;
    }






    /// <summary>
    /// Null unless a mode overrides it. Only the guess game mode returns a title, "Options".
    /// </summary>
    public virtual string GetLeftButtonTitle()
    {
      return null;
    }

    /// <summary>
    /// The base throws, so a mode must override this before its keyboard group is asked for.
    /// StatsMode keeps the throwing default.
    /// </summary>
    public virtual KeyboardGroup GetKeyboardGroup()
    {
      throw new BreakingException();
    }

    /// <summary>
    /// The guess game mode swaps in the game context, and stats mode swaps in the data context.
    /// </summary>
    public virtual IScreenContext GetScreenContext(EquationsTabWrapperContext wrapperContext)
    {
      return wrapperContext.DefaultContext;
    }

    /// <summary>
    /// Only stats mode replaces this, choosing the stats context.
    /// </summary>
    public virtual IScreenContext GetScreenContext(GraphOrPlotScreenContext wrapperContext)
    {
      return wrapperContext.GraphContext;
    }
  }


  /// <summary>
  /// A single function y of x, graphed as y against x, using the plain equation keyboard.
  /// </summary>
  internal class FunctionMode : EquationsTabMode
  {
    public override UserExpressionType ExpressionType
    {
      get { return UserExpressionType.Function; }
    }

    public override EquationsTabModeEnum GetModeEnum()
    {
      return EquationsTabModeEnum.Function;
    }

    public override string GetEncoding()
    {
      return "Function";
    }

    protected override string GetListEntryHint()
    {
      return "e.g. y(x)=2x";
    }

    protected override IEnumerable<string> CreateContextTitles()
    {
      // ToList here must give a sequence of strings, so it is not LINQ's ToList on a string, which
      // would give chars and would not compile as this return value.
      return "Functions".ToList();
    }

    protected override IEnumerable<string> CreateFunctionNames()
    {
      return "y".ToList();
    }

    protected override IEnumerable<string> CreateVariableNames()
    {
      return "x".ToList();
    }

    public override bool GraphsYAsAFunctionOfX() { return true; }

    public override KeyboardGroup GetKeyboardGroup()
    {
      return KeyboardGroup.Equation;
    }
  }


  /// <summary>
  /// Two functions, x and y, of one parameter t. It shares its keyboard group with the complex
  /// parametric mode.
  /// </summary>
  internal class ParametricMode : EquationsTabMode
  {
    public override UserExpressionType ExpressionType
    {
      get { return UserExpressionType.Parametric; }
    }
    public override EquationsTabModeEnum GetModeEnum()
    {
      return EquationsTabModeEnum.Parametric;
    }

    public override string GetEncoding()
    {
      return "Parametric";
    }

    protected override string GetListEntryHint()
    {
      return "e.g. x(t)=sin(t), y(t)=2cos(t)";
    }

    protected override IEnumerable<string> CreateContextTitles()
    {
      // Holds two titles, a long form and a short form, as several other modes do.
      return new List<String> { "Parametric Equations", "Parametric" };
    }

    protected override IEnumerable<string> CreateFunctionNames()
    {
      return new List<String> { "x", "y" };
    }

    protected override IEnumerable<string> CreateVariableNames()
    {
      return "t".ToList();
    }

    public override KeyboardGroup GetKeyboardGroup()
    {
      return KeyboardGroup.EquationParametric;
    }
  }


  /// <summary>
  /// A radius r as a function of the angle θ, with its own polar keyboard group.
  /// </summary>
  internal class PolarMode : EquationsTabMode
  {
    public override UserExpressionType ExpressionType
    {
      get { return UserExpressionType.Polar; }
    }
    public override EquationsTabModeEnum GetModeEnum()
    {
      return EquationsTabModeEnum.Polar;
    }

    protected override IEnumerable<string> CreateContextTitles()
    {
      return new List<String> { "Polar Equations", "Polar" };
    }

    protected override string GetListEntryHint()
    {
      return "e.g. r=10sin(5θ)";
    }

    protected override IEnumerable<string> CreateFunctionNames()
    {
      return "r".ToList();
    }

    protected override IEnumerable<string> CreateVariableNames()
    {
      return "θ".ToList();
    }


    public override String GetEncoding()
    {
      return "Polar";
    }

    public override KeyboardGroup GetKeyboardGroup()
    {
      return KeyboardGroup.EquationPolar;
    }
  }

  /// <summary>
  /// One function f over both x and y. Its encoding's underscore makes the list title read
  /// "implicit function".
  /// </summary>
  internal class ImplicitFunctionMode : EquationsTabMode
  {
    public override UserExpressionType ExpressionType
    {
      get { return UserExpressionType.Implicit_Function; }
    }

    public override EquationsTabModeEnum GetModeEnum()
    {
      return EquationsTabModeEnum.ImplicitFunctions;
    }

    public override string GetEncoding()
    {
      return "Implicit_Function";
    }

    protected override string GetListEntryHint()
    {
      return "e.g. x^2+2y^2=50";
    }

    protected override IEnumerable<string> CreateContextTitles()
    {
      return new List<String> { "Implicit Functions", "Implicit" };
    }

    protected override IEnumerable<string> CreateFunctionNames()
    {
      return "f".ToList();
    }

    protected override IEnumerable<string> CreateVariableNames()
    {
      return new List<String> { "x", "y" };
    }

    public override KeyboardGroup GetKeyboardGroup()
    {
      return KeyboardGroup.EquationXY;
    }
  }

  /// <summary>
  /// Uses the name i over x and y. Its list title is "inequality", derived from the encoding.
  /// </summary>
  internal class InequalityMode : EquationsTabMode
  {
    public override UserExpressionType ExpressionType
    {
      get { return UserExpressionType.Inequality; }
    }

    public override EquationsTabModeEnum GetModeEnum()
    {
      return EquationsTabModeEnum.Inequalities;
    }

    public override string GetEncoding()
    {
      return "Inequality";
    }

    protected override string GetListEntryHint()
    {
      return "e.g. x≤2y+3";
    }

    protected override IEnumerable<string> CreateContextTitles()
    {
      return "Inequalities".ToList();
    }

    protected override IEnumerable<string> CreateFunctionNames()
    {
      return "i".ToList();
    }

    protected override IEnumerable<string> CreateVariableNames()
    {
      return new List<String> { "x", "y" };
    }

    public override KeyboardGroup GetKeyboardGroup()
    {
      return KeyboardGroup.Inequality;
    }
  }

  /// <summary>
  /// Constants have no variables, so the variable list is empty. Without a hint override, its list
  /// entry hint is null.
  /// </summary>
  internal class MyConstantsMode : EquationsTabMode
  {
    public override UserExpressionType ExpressionType
    {
      get { return UserExpressionType.Constants; }
    }

    public override EquationsTabModeEnum GetModeEnum()
    {
      return EquationsTabModeEnum.MyContstants;
    }

    public override string GetEncoding()
    {
      return "Constants";
    }

    protected override IEnumerable<string> CreateContextTitles()
    {
      return new List<String> { "My Constants", "Constants" };
    }

    protected override IEnumerable<string> CreateFunctionNames()
    {
      return "k".ToList();
    }

    protected override IEnumerable<string> CreateVariableNames()
    {
      return new List<String> { };
    }

    public override KeyboardGroup GetKeyboardGroup()
    {
      return KeyboardGroup.Constant;
    }
  }

  /// <summary>
  /// Uses the same names, graphing flag and keyboard group as function mode. It differs in showing
  /// the wrapper's game context and giving the left button the title "Options".
  /// </summary>
  internal class GuessMyFunctionGameMode : EquationsTabMode
  {
    public override UserExpressionType ExpressionType
    {
      get { return UserExpressionType.Guess_My_Function_Game; }
    }

    public override EquationsTabModeEnum GetModeEnum()
    {
      return EquationsTabModeEnum.GuessMyFunctionGame;
    }

    protected override string GetListEntryHint()
    {
      return "guess a function from its graph and table";
    }

    public override string GetEncoding()
    {
      return "Guess_My_Function_Game";
    }

    protected override IEnumerable<string> CreateContextTitles()
    {
      return new List<String> { "Mystery Function", "Mystery" };
    }

    protected override IEnumerable<string> CreateFunctionNames()
    {
      return "y".ToList();
    }

    protected override IEnumerable<string> CreateVariableNames()
    {
      return "x".ToList();
    }

    public override bool GraphsYAsAFunctionOfX() { return true; }

    public override KeyboardGroup GetKeyboardGroup()
    {
      return KeyboardGroup.Equation;
    }

    public override IScreenContext GetScreenContext(EquationsTabWrapperContext wrapperContext)
    {
      return wrapperContext.GameContext;
    }

    public override string GetLeftButtonTitle()
    {
      return "Options";
    }
  }


  /// <summary>
  /// Has no expression type, and both name-list builders throw, so this mode's function and
  /// variable names must never be requested. It shows the data context in equations wrappers and
  /// the stats context in graph-or-plot wrappers.
  /// </summary>
  internal class StatsMode : EquationsTabMode
  {
    public override UserExpressionType ExpressionType
    {
      get { return UserExpressionType.None; }
    }

    public override EquationsTabModeEnum GetModeEnum()
    {
      return EquationsTabModeEnum.Stats;
    }

    public override string GetEncoding()
    {
       return "Stats";
    }

    protected override string GetListEntryHint()
    {
      return "histograms; scatter plots; regression";
    }

    protected override IEnumerable<string> CreateContextTitles()
    {
      return "Stats Context Title".ToList();
    }

    protected override IEnumerable<string> CreateFunctionNames()
    {
      throw new BreakingException();
    }

    protected override IEnumerable<string> CreateVariableNames()
    {
      throw new BreakingException();
    }

    public override IScreenContext GetScreenContext(EquationsTabWrapperContext wrapperContext)
    {
      return wrapperContext.DataContext;
    }

    public override IScreenContext GetScreenContext(GraphOrPlotScreenContext wrapperContext)
    {
      return wrapperContext.StatsContext;
    }
  }

  /// <summary>
  /// One function z of parameter t that requires complex numbers. It offers four titles, from long
  /// to short, and shares the parametric keyboard group.
  /// </summary>
  internal class ComplexParametricMode : EquationsTabMode
  {
    protected override IEnumerable<string> CreateContextTitles()
    {
      return new List<String> { "complex parametric equations", "complex parametric", "z parametric", "z param" };
    }

    public override EquationsTabModeEnum GetModeEnum()
    {
      return EquationsTabModeEnum.ComplexParametric;
    }

    public override bool RequiresComplexNumbers() { return true; }

    protected override IEnumerable<string> CreateFunctionNames()
    {
      return "z".ToList();
    }

    protected override IEnumerable<string> CreateVariableNames()
    {
      return "t".ToList();
    }

    public override UserExpressionType ExpressionType
    {
      get { return UserExpressionType.Complex_Parametric; }
    }

    protected override string GetListEntryHint()
    {
      return "e.g. z(t)=te^(it)";
    }

    public override string GetEncoding()
    {
      // The underscore makes the derived list title "complex parametric".
      return "Complex_Parametric";
    }

    public override KeyboardGroup GetKeyboardGroup()
    {
      return KeyboardGroup.EquationParametric;
    }
  }
}

/*
 * Holds the six triangle fields a, b, c, A, B and C in a lazily created TriangleSolverModel,
 * tracks which one is active, and pushes the model to the content element whenever it updates.
 * Moving left or right steps the active field through a fixed order that wraps at both ends.
 * Activating a field when exactly three fields hold values solves the triangle first. Editing a
 * field clears any shown solution; otherwise only the edited field is sent to the element. New
 * must be used to build the context, because its Initialize step creates one change-wired
 * expression store per field.
 */
using System;
using System.Collections.Generic;

using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts.TriangleSolver
{
  internal partial class TriangleSolverContext : ExpressionDictionaryContext, ITriangleSolverContext
  {
    private TriangleSolverModel _Model { get; set; }

    /// <summary>
    /// Creates the model on first read, so callers never see null even before initialization.
    /// </summary>
    public TriangleSolverModel SolverModel
    {
      get
      {
        if (_Model == null)
        {
          _Model = new TriangleSolverModel();
        }

        return _Model;
      }
    }

    public override ExpressionDictionaryModel GetDictionaryModel()
    {
      return SolverModel;
    }

    /// <summary>
    /// The active field key is stored on the model rather than on the context itself.
    /// </summary>
    public override string CurrentExpressionKey
    {
      get
      {
        return SolverModel.ActiveFieldModelKey;
      }
      set
      {
        SolverModel.ActiveFieldModelKey = value;
      }
    }

    /// <summary>
    /// The really flag serves both as the move flag and as the update flag; when it is false
    /// nothing moves, and the result is still true.
    /// </summary>
    public bool MoveFieldHorizontal(int negativeIsLeft, bool really)
    {
      bool result = MoveFieldByDelta(negativeIsLeft, really, really);
      return result;
    }

    public bool MoveFieldLeft()
    {
      return MoveFieldHorizontal(-1, true);
    }

    public bool MoveFieldRight()
    {
      return MoveFieldHorizontal(1, true);
    }

    public void ToggleSolution()
    {
      SolverModel.ToggleSolution();
      PerformUpdate();
    }

    private int GetFieldIndex(string fieldName)
    {
      // IndexOf gives -1 for a name that is not in the order.
      int index = FieldOrder.IndexOf(fieldName);
      return index;
    }

    private string GetOffsetFieldName(string fieldName, int delta)
    {
      int currentIndex = GetFieldIndex(fieldName);
      List<string> fieldOrder = FieldOrder;
      int count = fieldOrder.Count;
      // Adding count keeps the dividend non-negative: from "a" (0) with delta -1 the index is
      // (0-1+6)%6=5, giving "C"; from "C" (5) with +1 it is (5+1+6)%6=0, giving "a"; an unknown
      // name (-1) with +1 lands on "a".
      int targetIndex = (currentIndex + delta + count) % count;
      string result = fieldOrder[targetIndex];
      return result;
    }

    private bool MoveFieldByDelta(int delta, bool really, bool update)
    {
      if (really)
      {
        string current = CurrentExpressionKey;
        string target = GetOffsetFieldName(current, delta);
        // Activation may run a solve first (see ActivateFieldWithName) and always refreshes the
        // element here.
        ActivateFieldWithName(target, true);
      }

      return true;
    }

    /// <summary>
    /// Builds a new list on each read, so a caller that changes it cannot alter the navigation
    /// order.
    /// </summary>
    protected internal List<string> FieldOrder
    {
      get
      {
        return new List<string>(){
          "a", "b", "c", "A", "B", "C"
        };
      }
    }

    public override TitleBarInfo GetTitleBarInfo(bool tryHard)
    {
      // Yields null when the app type is not a CalculatorFamilyAppType.
      var ctf = AppEnvironment.AppType as CalculatorFamilyAppType;
      var ti = ctf?.GetTriangleSolverTitleBarInfo();
      return ti;
    }

    public override void RightButtonPressed()
    {
      ClearAll();
    }

    /// <summary>
    /// Counts the expression stores whose value is not empty, meaning how many fields the user has
    /// entered.
    /// </summary>
    private int NKnowns
    {
      get 
		  {
        int result = 0;
        foreach (TokenExpressionGenericPropertyStore store in Expressions.Values)
        {
          if (!store.Value.IsEmpty)
          {
            result += 1;
          }
        }

        return result;
      }
    }

    public override float GetAdTopMarginCoefficient()
    {
      return 0.06F;
    }

    public SolverContextState SolverContextState { get; set; }

    /// <summary>
    /// Any state that is not solved maps back to EnteringValues.
    /// </summary>
    public void UpdateSolverState(TriangleSolverState state)
    {
      bool solved = state.IsSolved();
      SolverContextState = solved ? SolverContextState.DisplayingSolution : 
        SolverContextState.EnteringValues;
    }

	
    /// <summary>
    /// Makes "a" active and replaces every entry for the six names with a fresh default store; each
    /// store reports its display state to CurrentExpressionWasChanged.
    /// </summary>
    public void InitializeTriangleSolver()
    {
      CurrentExpressionKey = "a";
      SolverContextState = SolverContextState.EnteringValues;
      var allFieldNames = FieldOrder;
      var pairs = Expressions;
      Action<IExpressionUIState> change = (IExpressionUIState state) => 
      { 
        CurrentExpressionWasChanged(state); 
      };

      foreach (string fieldName in allFieldNames)
      {
        var nextStore = TokenExpressionGenericPropertyStores.Default(
          (IGetDisplay<IExpressionUIState> display) =>
        {
          change(display.GetDisplay());
        }, this
        );
        pairs[fieldName] = nextStore;
      }
    }

    /// <summary>
    /// A solved model is invalidated by any edit, so its solution is cleared and the whole element
    /// is redrawn. An unsolved model only pushes the edited field under the active key. When
    /// updateUI is false and nothing is solved, nothing happens.
    /// </summary>
    public void CurrentExpressionWasChanged(
      TextExpressionUIState state, bool updateUI)
    {
      TriangleSolverModel solver = SolverModel;
      if (solver.IsSolved())
      {
        solver.ClearSolution();
        if (updateUI)
        {
          PerformUpdate();
        }
      }
      else if (updateUI)
      {
        string key = CurrentExpressionKey;
        ITriangleSolverElement element = GetTriangleSolverElement();
        element.UpdateExpression(key, state);
      }
    }

    public override void CurrentExpressionWasChanged(IExpressionUIState newState)
    {
      // The cast yields null for any other state type, and the null check below gates the call.
      TextExpressionUIState state =
        newState as TextExpressionUIState;
      if (CommonDebug.ReturningNullCheck(state))
      {
        CurrentExpressionWasChanged(
          state, true);
      }
    }

    /// <summary>
    /// The constructor is protected, so this is the way to get a context with its field stores in
    /// place.
    /// </summary>
    public static TriangleSolverContext New(IGetWindowModel getStore)
    {
      TriangleSolverContext result =
        new TriangleSolverContext(getStore);
      result.Initialize();
      return result;
    }

    protected override void Initialize()
    {
      // Base setup runs before the six field stores are created.
      base.Initialize();
      InitializeTriangleSolver();
    }

    protected TriangleSolverContext(IGetWindowModel source) :
      base(source)
    {
    }

    public void Solve(bool updateUI)
    {
      SolverModel.Solve(true);
      if (updateUI)
      {
        PerformUpdate();
      }
    }

    protected override IElement CreateElement()
    {
      TriangleSolverModel solver = SolverModel;
      return new Graphics.TriangleSolver.TriangleSolverElement(
        null, this, solver);
    }

    /// <summary>
    /// PerformUpdate and CurrentExpressionWasChanged call into this result directly, so the content
    /// element must implement ITriangleSolverElement.
    /// </summary>
    public ITriangleSolverElement GetTriangleSolverElement()
    {
      var result = GetContentElement() as 
        ITriangleSolverElement;
      return result;
    }

    public void ActivateFieldWithName(string fieldName, bool update)
    {
      int knowns = NKnowns;
      TriangleSolverModel solver = SolverModel;
      // Only exactly three known fields trigger this: an unsolved model is solved without
      // redrawing, since the PerformUpdate below covers it, and an already solved one keeps
      // showing the cursor. With two or four known fields, only the key changes.
      if (knowns == 3)
      {
        bool isSolved = SolverModel.IsSolved();
        if (isSolved)
        {
          solver.ShowCursorEvenIfSolved = true;
        }

        if (!isSolved)
        {
          Solve(false);
        }
      }

      CurrentExpressionKey = fieldName;
      if (update)
      {
        PerformUpdate();
      }
    }

    public override void PerformUpdate()
    {
      ITriangleSolverElement element =
        GetTriangleSolverElement();
      TriangleSolverModel solver = SolverModel;
      element.UpdateState(solver);
    }

    public void ClearCalculatedFields(bool updateUI)
    {
      SolverModel.ClearSolution();
      if (updateUI)
      {
        PerformUpdate();
      }
    }

    public void ButtonPressedOnFieldWithName(string fieldName)
    {
      ActivateFieldWithName(fieldName, true);
    }

    public override IGenericCommand GetEnterKeypressCommand()
    {
      return CalculatorCommands.Solve();
    }

    protected override string GetEnterKeypressHelpText()
    {
      return "Solve";
    }

    protected override bool IsUndoAware()
    {
      return true;
    }

    /// <summary>
    /// The snapshot is a new model built from the current one, so later edits do not touch it.
    /// </summary>
    public override IContextState GetUndoState()
    {
      return new TriangleSolverModel(SolverModel);
    }

    /// <summary>
    /// Returns false and leaves the model unchanged for any state that is not a
    /// TriangleSolverModel; otherwise it copies the snapshot into the live model and redraws.
    /// </summary>
    public override bool UpdateFromUndoState(IContextState state)
    {
      bool result = false;
      TriangleSolverModel triangleSolverState =
        state as TriangleSolverModel;
      if (triangleSolverState != null)
      {
        SolverModel.BecomePartialClone(
          triangleSolverState, false);
        PerformUpdate();
        result = true;
      }

      return result;
    }
  }
}

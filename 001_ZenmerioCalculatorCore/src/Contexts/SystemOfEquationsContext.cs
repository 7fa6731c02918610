/*
 * Edits a linear system as a coefficient grid taken from the window's stored systems and solves
 * it. Solve stores the solution and switches State to solution-only. GetUIState then appends the
 * solution lines under the grid, and PerformUpdate scrolls them into view. Any fired action or
 * ClearAll returns State to editing. ShowMore switches the keyboard size by forcing a reload, so
 * CreateElement builds a new element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Matrix;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    partial class SystemOfEquationsContext : GenericEditMatrixContext, ISolveCurrentExpressionContext, IShowMoreLessActionContext
    {
        public Boolean ShowMore(Boolean more)
        {
            // CreateElement reads this flag, so the forced reload below is what makes the new
            // keyboard size appear.
            _MoreKeyboard = more;
            ForceMajorReloadNextResume();
            ReloadWhenPossible();
            return true;
        }

        public override Boolean WantsProUpgradeBottomBar()
        {
            return true;
        }

        public override IEnumerable<ImageVersionGroupLoadInfo> BitmapPathsToLoad()
        {
            var coreSuffixes = new List<string> { "ce", "cf" };
            var arrowImages = new List<string> { "KeyboardLayouts.ForegroundImages.numberKeyboardArrowUp", "KeyboardLayouts.ForegroundImages.numberKeyboardArrowDown" };
            var provider = AppType.ResourceProvider;
            var styles = BitmapLoadStyleArrays.PreferAsync;
            // Two button suffixes are mapped through ButtonUtility.GetImageName, then the two
            // arrow image paths are added. The results are yielded lazily as each one is
            // enumerated.
            foreach (var pathString in coreSuffixes.Select(suffix => ButtonUtility.GetImageName(suffix)).Concat(arrowImages))
            {
                yield return new ImageVersionGroupLoadInfo(pathString, provider, styles);
            }
        }

        public static SystemOfEquationsContext New(IGetWindowModel window)
        {
            var ans = new SystemOfEquationsContext(window);
            ans.Initialize();
            return ans;
        }

        protected override void Initialize()
        {
            // The base runs first, then the first stored system becomes the edited expression.
            base.Initialize();
            var matrix = GetWindowModel().GetExpressionStoreViaWM().SystemsOfEquations[0];
            // UserExpression returns this field, so any read before this line gets null.
            this._UserExpression = matrix;
            EditingColumnAndRow = new Point(0, 0);
            CreateTEMatrix();
            this.State = SOEState.Editing;
        }

        protected SystemOfEquationsContext(IGetWindowModel window) : base(window)
        {

        }

        public override MatrixEditMode GetResizeMode()
        {
            return MatrixEditMode.ResizeSystem;
        }

        private UserExpression _UserExpression;

        /// <summary>
        /// Whether the larger keyboard is shown; CreateElement reads it.
        /// </summary>
        private bool _MoreKeyboard;

        public SOEState State { get; set; }

        /// <summary>
        /// The solution of the last Solve, shown under the grid until ClearAll.
        /// </summary>
        public SystemOfEquationsSolution LastSolution { get; set; }

        public override void FireAction(IAction action, Object data = null)
        {
            // Any action drops the solution-only view before the base class handles it, so the
            // next input returns to editing.
            this.State = SOEState.Editing;
            base.FireAction(action, data);
        }

        public void Solve(Boolean updateUI)
        {
            var mat = GetMatrix();
            // The last column is left out of the variable count, so a grid of 4 columns gets 3
            // variable names.
            var names = GetVariableNames(mat.NColumns - 1);
            var sol = SystemOfEquationsSolver.Solve(mat, names, this);
            this.LastSolution = sol;
            State = SOEState.ShowingSolutionOnly;
            if (updateUI)
            {
                PerformUpdate();
            }
        }

        public override void PerformUpdate()
        {
            base.PerformUpdate();
            var element = GetSystemOfEquationsElement();
            if (State == SOEState.ShowingSolutionOnly)
            {
                // Scrolls to the bottom so the appended solution lines are visible.
                element.Matrix.SuggestedScroll = ScrollViewScrollModels.Bottom;
            }
        }

        public override UserExpression UserExpression
        {
            get
            {
                return _UserExpression;
            }
        }

        public override TitleBarInfo GetTitleBarInfo(Boolean tryHard)
        {
            return TitleBarInfos.FromTitles(new List<String> { "Linear System Solver", "System Solver", "System" });
        }

        List<String> GetVariableNames(Int32 nVariables)
        {
            return SystemOfEquationsExpressionUIStateFactory.TypicalVariableNames(nVariables);
        }

        protected override IElement CreateElement()
        {
            var state = GetUIState();
            return new SystemOfEquationsElement(null, this, state, _MoreKeyboard);
        }

        public IExpressionUIState AppendSolution(IExpressionUIState state)
        {
            var ans = state;
            var sol = this.LastSolution;
            // With no solution, the grid state is returned unchanged. Otherwise the grid comes
            // first in a column list, followed by one styled constant line per solution string.
            if (sol != null)
            {
                var strings = sol.ToSolutionStrings(this);
                var states = new ExpressionUIStateList(Enumerables.Singleton(state), ExpressionUIStateType.Column);
                ans = states;
                foreach (var st in strings)
                {
                    var solState = TextExpressionUIStates.Constant(st, null, true);
                    solState.SetStyleSheet(CalculatorStyleSheets.SystemOfEquationsSolutionEntry);
                    states.Add(solState);
                }
            }
            return ans;


        }

        public override IExpressionUIState GetUIState()
        {
            var matrix = GetMatrix();
            var n = matrix.NColumns - 1;
            var names = GetVariableNames(n);
            Func<IExpressionUIState, Int32, IExpressionUIState> f = (expr, i) => ExpressionUIStateFunctions.PrepSystemOfEquationsListEntry(expr, i, names);
            Func<List<IExpressionUIState>, List<IExpressionUIState>> insert = (list => ExpressionUIStateFunctions.InsertEqualsSign(list));
            var ce = GetCurrentExpression();
            // The editing cell is transposed before use. In solution-only mode no editing
            // coordinate is passed at all.
            var coord = this.EditingColumnAndRow == null ? default(Point?) : EditingColumnAndRow.Value.Transpose();
            if (State == SOEState.ShowingSolutionOnly)
            {
                coord = null;
            }
            var ans = MatrixExpressionUIStates.GridFromTEMatrix(matrix, this, coord, ce, f, insert);
            return AppendSolution(ans);
        }

        public override void UpdateKeyboard()
        {
            Graphics.RightParenKeyUpdaters.Solve.UpdateEqualsRightParenKey(this);
        }

        protected override ICalculatorBindingTable GetResizeBindingTable()
        {
            return CalculatorBindingTables.SystemOfEquationsResize;
        }

        public SystemOfEquationsElement GetSystemOfEquationsElement()
        {
            var el = GetCacheElement();
            // Null when the cached element is not a system of equations element.
            return el as SystemOfEquationsElement;
        }

        public override void ClearAll()
        {
            // The solution and state are reset before the base clear runs.
            LastSolution = null;
            State = SOEState.Editing;
            base.ClearAll();
        }

        public override IGenericCommand GetEnterKeypressCommand()
        {
            return CalculatorCommands.Solve();
        }
    }
}

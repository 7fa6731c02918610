/*
 * Shows and edits a stored matrix that is looked up by name. Instances come from New, which runs
 * Initialize after the protected constructor. Initialize sets the name, puts the edit position at
 * the first cell and builds the matrix. GetUIState turns that matrix and the edit position into a
 * single-row UI state, and CreateElement wraps that state in a MatrixEditElement. The OK key saves
 * the matrix to the table and pops the editor.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Graphics.Matrix;

namespace Zenmerio.Calculator.Core.Contexts
{
    partial class EditMatrixContext : GenericEditMatrixContext, ICloseOKContext
    {
        protected EditMatrixContext(IGetWindowModel getStore)
            : base(getStore)
        {
        }

        public string MatrixName { get; set; }

        /// <summary>
        /// UserExpression resolves the matrix through MatrixName, so the name is set before
        /// CreateTEMatrix runs. The edit position starts at column 0, row 0.
        /// </summary>
        protected void Initialize(string matrixName)
        {
            base.Initialize();
            MatrixName = matrixName;
            EditingColumnAndRow = new Point(0, 0);
            CreateTEMatrix();
        }

        /// <summary>
        /// Creation goes through this factory so that Initialize always runs once the base
        /// constructor has finished.
        /// </summary>
        public static EditMatrixContext New(IGetWindowModel getStore, string matrixName)
        {
            var ctx = new EditMatrixContext(getStore);
            ctx.Initialize(matrixName);
            return ctx;
        }

        public override UserExpression UserExpression
        {
            get
            {
                return
                    GetExpressionStore()
                        .MatrixNamed(MatrixName);
            }
        }

        public override MatrixEditMode GetResizeMode()
        {
            return MatrixEditMode.Resize;
        }

        public override IExpressionUIState GetUIState()
        {
            var tm = GetMatrix();
            // The null-conditional passes null instead of a position when no cell is being edited.
            // Otherwise the column-and-row point is transposed before it reaches the UI state.
            var edit = EditingColumnAndRow?.Transpose();
            var curr = GetCurrentExpression();
            return ExpressionUIStateList.SingletonRow(
                MatrixExpressionUIStates.FromTEMatrix(tm, this,
                    edit,
                    curr)
                );
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            string name = MatrixName;
            // For example, a matrix named "A" gets the title "Matrix A".
            string matrixTitle = "Matrix " + name;
            return TitleBarInfos.FromTitles(
                matrixTitle
                );
        }



        protected override ICalculatorBindingTable GetResizeBindingTable()
        {
            return CalculatorBindingTables.MatrixResize;
        }

        protected override IElement CreateElement()
        {
            var uiState = GetUIState();
            return new MatrixEditElement(null, this, uiState);
        }

        protected MatrixEditElement GetMatrixEditElement()
        {
            // The "as" cast gives null if the cached element is missing or is not a
            // MatrixEditElement.
            return GetCacheElement() as MatrixEditElement;
        }


        public override void UpdateKeyboard()
        {
            Graphics.RightParenKeyUpdaters.Equation.UpdateEqualsRightParenKey(this);
        }

        /// <summary>
        /// The OK key: the edited matrix is saved under its name and the editor closes.
        /// </summary>
        public void CloseOK()
        {
            SaveToTable();
            this.Pop();
        }

    }
}

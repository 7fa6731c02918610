/*
 * Matrix editing commands, each deriving from CommandBase. One flips the matrix edit mode held by
 * an EditMatrixContext between Expression and Data. The other four take the current expression's
 * property store from an ICurrentExpressionContext and pass its TokenExpression to a MatrixEditor
 * row or column operation. They then call Notify on that store. The data argument is ignored
 * throughout, so the command type alone selects the operation.
 */
using System;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.Editors;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Commands
{
    public class ChangeMatrixEditModeCommand : CommandBase<EditMatrixContext>
    {
        #region Constructors

        public ChangeMatrixEditModeCommand()
        {

        }

        #endregion

        #region Overrides

        protected override void Execute(EditMatrixContext context, object data)
        {
            var mode = context.GetMode();
            // Any mode other than Expression maps to Expression, and Expression maps to Data.
            // Starting from Data, one run gives Expression and a second run gives Data again.
            var newMode = mode == MatrixEditMode.Expression
                ? MatrixEditMode.Data
                : MatrixEditMode.Expression;
            // The mode is written back through the context rather than kept in the command, so the
            // single command instance holds no state between runs.
            context.SetMode(newMode);
        }

        public override void UndoImplementation(EditMatrixContext context, object data = null)
        {
            throw new NotImplementedException();
        }
        #endregion
    }

    public class MatrixRemoveRowCommand : CommandBase<ICurrentExpressionContext>
    {
        #region Constructors

        public MatrixRemoveRowCommand()
        {

        }

        #endregion

        #region Overrides

        public override void UndoImplementation(
            ICurrentExpressionContext context, object data = null)
        {
            throw new NotImplementedException();
        }

        protected override void Execute(ICurrentExpressionContext context,
            object data)
        {
            // The store is kept, not just its Value, because Notify must be called on the store
            // after the edit.
            TokenExpressionGenericPropertyStore currentExpression =
                context.GetCurrentExpression();
            TokenExpression currentValue = currentExpression.Value;
            // No row index comes from data or the context, so this command never chooses which row
            // goes; that choice sits entirely inside MatrixEditor.
            MatrixEditor.RemoveLastRow(currentValue);
            // Notify follows the editor call so that anything listening on the store sees the
            // matrix after the change, not before it.
            currentExpression.Notify();
        }
        #endregion
    }

    public class MatrixAddRowCommand : CommandBase<ICurrentExpressionContext>
    {
        #region Constructors

        public MatrixAddRowCommand()
        {

        }

        #endregion

        #region Overrides

        public override void UndoImplementation(
            ICurrentExpressionContext context, object data = null)
        {
            throw new NotImplementedException();
        }

        protected override void Execute(ICurrentExpressionContext context,
            object data)
        {
            TokenExpressionGenericPropertyStore currentExpression =
                context.GetCurrentExpression();
            TokenExpression currentValue = currentExpression.Value;
            // Like the removal commands, this passes no size or position, so how the new row is
            // filled and placed is decided by MatrixEditor alone.
            MatrixEditor.AddRow(currentValue);
            currentExpression.Notify();
        }
        #endregion
    }

    public class MatrixAddColumnCommand : CommandBase<ICurrentExpressionContext>
    {
        #region Constructors

        public MatrixAddColumnCommand()
        {

        }

        #endregion

        #region Overrides

        public override void UndoImplementation(
            ICurrentExpressionContext context, object data = null)
        {
            throw new NotImplementedException();
        }

        protected override void Execute(ICurrentExpressionContext context,
            object data)
        {
            TokenExpressionGenericPropertyStore currentExpression =
                context.GetCurrentExpression();
            TokenExpression currentValue = currentExpression.Value;
            // Same flow as the row commands: read the store, edit its Value through MatrixEditor,
            // then notify on the same store.
            MatrixEditor.AddColumn(currentValue);
            currentExpression.Notify();
        }
        #endregion
    }

    public class MatrixRemoveColumnCommand : CommandBase<ICurrentExpressionContext>
    {
        #region Constructors

        public MatrixRemoveColumnCommand()
        {

        }

        #endregion

        #region Overrides

        public override void UndoImplementation(
            ICurrentExpressionContext context, object data = null)
        {
            throw new NotImplementedException();
        }

        protected override void Execute(ICurrentExpressionContext context,
            object data)
        {
            TokenExpressionGenericPropertyStore currentExpression =
                context.GetCurrentExpression();
            TokenExpression currentValue = currentExpression.Value;
            // Mirrors MatrixRemoveRowCommand for columns; a failure thrown by the editor would
            // skip the Notify call below.
            MatrixEditor.RemoveLastColumn(currentValue);
            currentExpression.Notify();
        }
        #endregion
    }
}

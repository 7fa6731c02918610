/*
 * Clears either a whole expression or, when the expression is a list and the cursor is in one of
 * its columns, only that column. CoreExecute recurses into the column under the cursor and then
 * rebuilds the list from the column expressions. It sets the rebuilt list's cursor to the column's
 * start position plus the column's inner cursor index, and copies the result onto the original in
 * place with BecomeClone.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Commands
{
    internal class ListEditorClearStrategy : ClearStrategy
    {
        public ListEditorClearStrategy()
        {
        }

        private bool CoreExecute(TokenExpression value, object data)
        {
            // The initial value is overwritten through the out parameter. A negative column index
            // means no column was picked, and that sends control to the whole-expression clear
            // below.
            var colind = -2;
            var colsCorrespondingCursorPositionsForCompound = new List<int>();
            var colsCorrespondingTokenExpressionsForCompound = new List<TokenExpression>();
            var retval = value.UnwrapListTokenExpression(colsCorrespondingTokenExpressionsForCompound, out colind,
                colsCorrespondingCursorPositionsForCompound);
            if (retval && colind >= 0)
            {
                var columnvalue = colsCorrespondingTokenExpressionsForCompound[colind];
                retval = CoreExecute(columnvalue, data);

                var newexpression = TokenExpressionFactory.List(colsCorrespondingTokenExpressionsForCompound);
                var stateposition = colsCorrespondingCursorPositionsForCompound[colind];
                var innerposition = columnvalue.GetCursorLogicalIndex();
                // For example, a column starting at logical index 5 whose inner cursor sits at 2
                // puts the list cursor at 7.
                var newposition = stateposition + innerposition;
                newexpression.SetCursorLogicalIndex(newposition);

                value.BecomeClone(newexpression);
            }
            else
            {
                // The result reports whether anything was cleared. An already empty expression
                // returns false and is left untouched.
                retval = value.Count > 0;
                if (retval)
                {
                    value.Clear();
                }
            }
            return retval;
        }

        public override void ClearExpression(TokenExpression expression)
        {
            var _ = CoreExecute(expression, null);
        }

        public override void Execute(ICurrentExpressionContext context, object data)
        {
            var prop = context.GetCurrentExpression();
            var value = prop.Value;
            var _ = CoreExecute(value, data);
            prop.Notify();
        }
    }
}

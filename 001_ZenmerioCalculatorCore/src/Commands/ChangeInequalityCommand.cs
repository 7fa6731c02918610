/*
 * Sets the relation symbol of the current expression. A call with really set to false changes
 * nothing and reports success. Otherwise it reads the expression from the context and looks for
 * the first inequality token. If that token is a RelationToken its text is rewritten; if not, a
 * new relation token is inserted at the front. It then notifies the store's listeners, and undo
 * restores a snapshot.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using System;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Commands
{
    public class ChangeInequalityCommand : CommandBase<ICurrentExpressionContext>
    {
        public ChangeInequalityCommand( string inequalityString )
        {
            InequalityString = inequalityString;
        }

        public string InequalityString
        {
            get;
            set;
        }

        public override bool DoExecute(ICurrentExpressionContext context, object data, bool really)
        {
            // A call with really false is only a probe: it returns true and leaves the expression
            // untouched.
            if (!really)
            {
                return true;
            }
            TokenExpressionGenericPropertyStore list = context.GetCurrentExpression();
            TokenExpression expr = list.Value;

            var inequalityToken = expr.FindDescendant(
                t => t.TokenType.IsInequality() );

            var inequalityBinaryToken = inequalityToken as RelationToken;

            if( null == inequalityBinaryToken )
            {
                // With no relation present, the new token goes in at position 0, ahead of every
                // existing token.
                expr.Insert( 0, new RelationToken( this.InequalityString ) );
            }
            else
            {
                inequalityBinaryToken.Text = this.InequalityString;

                var index = expr.IndexOf( inequalityBinaryToken );

                // The cursor lands just after the rewritten token; for example, a relation at
                // index 3 puts the cursor at 4.
                expr.SetCursorLogicalIndex( index + 1 );
            }

            // The token was changed in place, so without Notify the views bound to the store would
            // not see the new text.
            list.Notify();
            return true;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.Snapshot;
        }
    }
}

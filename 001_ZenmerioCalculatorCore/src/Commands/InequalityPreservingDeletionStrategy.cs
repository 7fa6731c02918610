/*
 * Deletes at the cursor but refuses to delete an inequality sign. When the token left of the
 * cursor is an inequality, the cursor only moves left past it; otherwise the token at the cursor
 * position is removed. In both cases the property store is notified once afterwards, so listeners
 * see the new state.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.Parser;


namespace Zenmerio.Calculator.Core.Commands
{
    internal class InequalityPreservingDeletionStrategy : DeletionStrategy
    {
        public InequalityPreservingDeletionStrategy()
        {
        }

        public override void Execute(ICurrentExpressionContext context, object data)
        {
            TokenExpressionGenericPropertyStore prop = context.GetCurrentExpression();
            TokenExpression exp = prop.Value;
            var tok = exp.GetTokenToTheLeftOfCursor();
            var isinequality = (tok != null) && tok.TokenType.IsInequality();
            if (isinequality)
            {
                exp.MoveLeft(true);
            }
            else
            {
                exp.RemoveTokenAtCursorPosition();
            }
            prop.Notify();
        }
    }
}

/*
 * Clears an expression but keeps its inequality sign. The first descendant with an inequality
 * token type is found before Clear, then reinserted at index 0 with a fixed cursor. With no
 * inequality, the expression is simply left empty.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Commands.Calculator;

namespace Zenmerio.Calculator.Core.Commands
{
    class InequalityClearStrategy : ClearStrategy
    {
        public InequalityClearStrategy()
        {
        }

        public override void ClearExpression(TokenExpression exp)
        {
            var ineq = exp.FindDescendant(t => t.TokenType.IsInequality());
            exp.Clear();
            if (ineq != null)
            {
                exp.Insert(0, TokenExpressionInsertionCursorHandlings.FixedCursorIndex,ineq);
            }
        }
    }
}

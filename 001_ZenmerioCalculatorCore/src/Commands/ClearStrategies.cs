/*
 * Holds the strategies for clearing the current expression. A shared base fetches the expression
 * from the context, passes it to the subclass's ClearExpression, and then notifies the store. The
 * default strategy empties the expression. The relation strategy empties it but puts back the
 * relation token it found, so a relation survives a clear. Single shared instances are exposed
 * through ClearStrategies.
 */
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
    internal static class ClearStrategies
    {
        public static ClearStrategy Default { get; } = new DefaultClearStrategy();

        public static ClearStrategy Relation { get; } = new RelationClearStrategy();
    }

    public abstract class ClearStrategy : CurrentExpressionContextStrategy
    {
        public abstract void ClearExpression(TokenExpression expression);

        /// <summary>
        /// The data argument is passed along from Execute but is not used by the base
        /// implementation.
        /// </summary>
        public virtual void DoExecute(ICurrentExpressionContext context
            , object data = null)
        {
            var expressionStore = context.GetCurrentExpression();

            var expression = expressionStore.Value;

            ClearExpression(expression);

            expressionStore.Notify();
        }

        public override void Execute(ICurrentExpressionContext context, object data = null)
        {
            DoExecute(context, data);
        }
    }

    internal class DefaultClearStrategy : ClearStrategy
    {
        public override void ClearExpression(TokenExpression expression)
        {
            expression.Clear();
        }
    }



    internal class RelationClearStrategy : ClearStrategy
    {
        public override void ClearExpression(TokenExpression expression)
        {
            // This must be captured before Clear runs, because clearing would discard it.
            var relation = expression.FindDescendant(t => t.TokenType.IsRelation());

            expression.Clear();

            if (relation != null)
            {
                // Only the one relation found is restored, at position 0, using the fixed cursor
                // index handling.
                expression.Insert(0, 
                    TokenExpressionInsertionCursorHandlings.FixedCursorIndex, 
                    relation);
            }
        }
    }
}

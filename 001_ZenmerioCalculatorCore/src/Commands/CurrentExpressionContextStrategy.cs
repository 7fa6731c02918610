/*
 * Base for pluggable actions on the current expression, such as clearing and deleting. Each
 * subclass implements Execute against the context with optional data.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
    public abstract class CurrentExpressionContextStrategy
    {
        public abstract void Execute(ICurrentExpressionContext context
            , object data = null);
    }
}

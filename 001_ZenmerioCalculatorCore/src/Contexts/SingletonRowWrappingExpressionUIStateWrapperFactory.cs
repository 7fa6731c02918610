/*
 * Wraps whatever InnerFactory produces in a single-item ExpressionUIStateList, so the inner state
 * appears as the one entry of a list.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class SingletonRowWrappingExpressionUIStateWrapperFactory
    : ExpressionUIStateWrapperFactory
    {
        public SingletonRowWrappingExpressionUIStateWrapperFactory(ExpressionUIStateWrapperFactory inner)
        {
            InnerFactory = inner;
        }

        public ExpressionUIStateWrapperFactory InnerFactory { get; set; }

        public override AbstractExpressionUIState FromWrapper(IWrapper wrapper)
        {
            // A null InnerFactory and a null inner state both yield null, which lets a compound
            // factory try its next candidate.
            AbstractExpressionUIState inner = InnerFactory?.FromWrapper(wrapper);
            AbstractExpressionUIState ret = null;
            if (inner != null)
            {
                ret = new ExpressionUIStateList(inner);
            }
            return ret;
        }
    }
}

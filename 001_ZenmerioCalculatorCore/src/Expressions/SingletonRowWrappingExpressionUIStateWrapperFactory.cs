/*
 * Wraps whatever an inner factory builds for a wrapper in a single-element row. It passes null
 * through when there is no inner factory or that factory produces nothing.
 */
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions
{
    /// <summary>
    /// Uses the 'inner' visitor and places the result in a singleton row.
    /// </summary>
    /// <remarks>
    /// Not ready for general use
    /// </remarks>
    internal class SingletonRowWrappingExpressionUIStateWrapperFactory : ExpressionUIStateWrapperFactory
    {
        public ExpressionUIStateWrapperFactory InnerFactory { get; set; }
        public SingletonRowWrappingExpressionUIStateWrapperFactory(ExpressionUIStateWrapperFactory inner)
        {
            InnerFactory = inner;
        }

        public override IExpressionUIState FromWrapper(IWrapper wrapper, IGetWindowModel window)
        {
            // The null-conditional call makes a missing InnerFactory yield null instead of
            // throwing, so callers must be ready for a null result.
            IExpressionUIState inner = InnerFactory?.FromWrapper(wrapper, window);
            IExpressionUIState ret = null;
            if (inner != null)
            {
                ret = ExpressionUIStateList.SingletonRow(inner);
            }
            return ret;
        }
    }
}

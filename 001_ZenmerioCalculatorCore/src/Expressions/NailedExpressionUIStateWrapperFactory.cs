using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Expressions
{
    /// <summary>
    /// Uses the nailed visitor, and places a single-element row above it.
    /// </summary>
    /// <remarks>
    /// Currently for use as part of an option wrapper; not ready for general use.
    /// </remarks>
    internal class NailedExpressionUIStateWrapperFactory : ExpressionUIStateWrapperFactory
    {
        /// <summary>
        /// Visits the wrapper with the nailed visitor and passes the raw state to RowIfNeeded, so a
        /// row is added only when that helper decides one is needed.
        /// </summary>
        public override IExpressionUIState FromWrapper(IWrapper wrapper, IGetWindowModel window)
        {
            NailedExpressionUIStateCreatingWrapperVisitor visitor = new NailedExpressionUIStateCreatingWrapperVisitor( window);
            // The cast assumes this visitor always returns an IExpressionUIState from Accept.
            var raw = (IExpressionUIState) wrapper.Accept(visitor);
            return ExpressionUIStates.RowIfNeeded(raw);
        }
    }
}

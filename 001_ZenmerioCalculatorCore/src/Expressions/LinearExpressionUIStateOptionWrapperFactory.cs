using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Graphics;
using System.Collections.Generic;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions
{
    /// <summary>
    /// Some logical wrappers have more than one presentation on screen.
    /// This class is for converting a wrapper option into its UI, when needed.
    /// </summary>
    internal class LinearExpressionUIStateOptionWrapperFactory : ExpressionUIStateOptionWrapperFactory
    {
        /// <summary>
        /// Returns a one-element list holding only the display-answer presentation, so callers
        /// always get a list even when there is a single option.
        /// </summary>
        public override List<IExpressionUIState> FromWrapper(IWrapper wrapper, IGetWindowModel window)
        {
            var displayed = ExpressionUIStateWrapperFactories.CalculatorDisplayAnswer.FromWrapper(wrapper,window);
            return new List<IExpressionUIState> { displayed };
        }

    }
}

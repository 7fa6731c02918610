using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Graphics;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Expressions
{
    /// <summary>
    /// Some logical wrappers have more than one presentation on screen.
    /// This class is for converting a wrapper option into its UI, when needed.
    /// </summary>
    internal class MathOrLinearExpressionUIStateOptionWrapperFactory : ExpressionUIStateOptionWrapperFactory
    {

        /// <summary>
        /// Always builds both presentations, even when they would look identical; the math form is
        /// first and the linear form second, and callers may rely on that order.
        /// </summary>
        public override List<IExpressionUIState> FromWrapper(IWrapper wrapper, IGetWindowModel window)
        {
            /*
             * Consider whether we need to count linear unnecessarily, e.g., 1+1.
             * - The upside on if we don't count is efficiency / simplicity. The downside is if someone (a kid?) explicitly uses a,+,b syntax and that gets mixed in with our other values
             * - The upside of testing if we need it is efficiency of the final wrapper. The downsides are knowing when to test. This is a recursive wrapper visitor, and it would then depend on the inner 'utility function.' Which in turn would have to make a decision for the middle as to which rendering to use. Essentially, don't do it here, or do it here and pass some sort of flag down to say "if you will only have one thing it doesn't matter"
             */
            var math = ExpressionUIStateWrapperFactories.Nailed.FromWrapper(wrapper, window);
            // Computed independently of the math form, so a failure or null in one does not stop
            // the other being built.
            var linear = ExpressionUIStateWrapperFactories.CalculatorDisplayAnswer.FromWrapper(wrapper, window);
            return new List<IExpressionUIState> { math,linear };
        }

    }
}

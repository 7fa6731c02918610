/*
 * Base for factories that turn an evaluated IWrapper into a display state. A null result lets
 * CompoundExpressionUIStateWrapperFactory move on to its next factory.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Contexts
{
    public abstract class ExpressionUIStateWrapperFactory : IExpressionUIStateWrapperFactory
    {
        public abstract AbstractExpressionUIState FromWrapper(IWrapper wrapper);
    }
}

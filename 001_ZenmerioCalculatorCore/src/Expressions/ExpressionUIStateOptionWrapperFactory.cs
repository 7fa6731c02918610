/*
 * Base for factories that turn one wrapper into a list of alternative UI states, with the window
 * supplying settings; subclasses pick the presentations.
 */
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions
{
    internal abstract class ExpressionUIStateOptionWrapperFactory
    {
        public abstract List<IExpressionUIState> FromWrapper(IWrapper wrapper, IGetWindowModel window);
    }
}

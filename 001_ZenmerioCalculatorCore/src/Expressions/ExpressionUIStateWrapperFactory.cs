/*
 * Abstract base for factories that build a display state from an IWrapper instead of a tree token.
 * The shown subclasses return null when the wrapper does not fit.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Expressions
{
	abstract partial class ExpressionUIStateWrapperFactory : IExpressionUIStateWrapperFactory
	{
		protected ExpressionUIStateWrapperFactory()
		{

		}

		public abstract IExpressionUIState FromWrapper(IWrapper wrapper, IGetWindowModel window);
	}
}

using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Expressions
{
	abstract partial class ExpressionUIStateWrapperFactory : IExpressionUIStateWrapperFactory
	{
		/// <summary>
		/// Base for factories that build display states from wrappers.
		/// </summary>
		protected ExpressionUIStateWrapperFactory()
		{

		}
	}
}

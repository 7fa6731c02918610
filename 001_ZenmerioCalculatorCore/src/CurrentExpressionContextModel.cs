using Zenmerio.Common;
#if Test
using Zenmerio.Common.Tests;
#endif
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core
{
	class CurrentExpressionContextModel : IContextState
    {

		public TokenExpression CurrentExpression
		{
			get;
			set;
		}

		public CurrentExpressionContextModel() : base()
		{
		}
		public CurrentExpressionContextModel(TokenExpression expression, bool clone = true)
		{
			CurrentExpression = expression.CloneTokenExpression(clone);
		}
	}
	static class CurrentExpressionContextModels
	{
		public static CurrentExpressionContextModel Create(TokenExpression expression, bool clone = true)
		{
			return new CurrentExpressionContextModel(expression.CloneTokenExpression(clone), true);

		}
	}
}

using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Expressions
{
	public partial class NailedExpressionUIStateFactory :
		ExpressionUIStateFactory
	{
		/// <summary>
		/// Lays an expression out from its parse tree; a token that is no expression or does not
		/// parse gets the linear top-level layout.
		/// </summary>
		public override IExpressionUIState FromToken(TreeTokens.ITreeToken token, IGetWindowModel window, bool editing = true, int? cursorLogicalIndexOverride = null, IExpressionUIState recycleMe = null)
		{
			var expression = token as TreeTokens.TokenExpression;
			var outcome = expression == null ? null : Parser.ExpressionEvaluator.ParseTokenExpression(expression);
			if (outcome != null && outcome.ParseSucceeded)
			{
				return outcome.MainExprContext.Accept(new NailedExpressionUIStateCreatingVisitor());
			}
			return ExpressionUIStateFactories.CalculatorTopLevel.FromToken(token, window, false);
		}
	}
}

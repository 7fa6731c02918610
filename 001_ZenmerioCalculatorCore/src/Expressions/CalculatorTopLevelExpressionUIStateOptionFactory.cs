/*
 * Offers a single display option for a token: the calculator top-level layout, built with editing
 * turned off, returned as a one-element list.
 */
using Zenmerio.Common.Graphics.Expressions;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Expressions
{
	class CalculatorTopLevelExpressionUIStateOptionFactory :
		ExpressionUIStateOptionFactory
	{
		public override List<IExpressionUIState> FromToken(Calculator.Core.Expressions.TreeTokens.ITreeToken token, IGetWindowModel window)
		{
			var output = ExpressionUIStateFactories.CalculatorTopLevel.FromToken(token, window, false);
			return new List<IExpressionUIState>() { output };
		}
	}
}

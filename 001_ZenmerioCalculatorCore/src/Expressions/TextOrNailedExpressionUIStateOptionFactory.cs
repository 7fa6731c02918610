/*
 * Offers up to two display options. The linear top-level layout is always included, and the nailed
 * layout is placed first when the token's display string has at most 100 characters.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Graphics.Expressions;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Expressions
{
	class TextOrNailedExpressionUIStateOptionFactory :
		ExpressionUIStateOptionFactory
	{
		public override List<IExpressionUIState> FromToken(Calculator.Core.Expressions.TreeTokens.ITreeToken token, IGetWindowModel window)
		{
			var output = ExpressionUIStateFactories.CalculatorTopLevel.FromToken(token, window, false);
			var fromTokenExpressions = new List<IExpressionUIState>() { output };
			// For example, a 100-character string gets both options, while a 101-character one
			// gets only the top-level layout.
			if (token.DisplayStringWithCurrentSettings(window).Length <=
				100)
			{
				var nailedOutput = ExpressionUIStateFactories.Nailed.FromToken(token, window, false);
				fromTokenExpressions.Insert(0, nailedOutput);
			}
			return fromTokenExpressions;
		}
	}
}

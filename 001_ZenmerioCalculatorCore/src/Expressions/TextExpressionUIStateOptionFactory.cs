using Zenmerio.Common;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions
{
	partial class TextExpressionUIStateOptionFactory :
		ExpressionUIStateOptionFactory
	{
		/// <summary>
		/// One option: the plain text of the token, not editing.
		/// </summary>
		public override System.Collections.Generic.List<IExpressionUIState> FromToken(ITreeToken token, IGetWindowModel window)
		{
			return new System.Collections.Generic.List<IExpressionUIState>() { ExpressionUIStateFactories.Text.FromToken(token, window, false) };
		}
	}
}

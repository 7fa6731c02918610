/*
 * Abstract base for factories that return a list of alternative display states for one token,
 * rather than a single state.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Graphics.Expressions;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Expressions
{
	abstract partial class ExpressionUIStateOptionFactory
	{
		protected ExpressionUIStateOptionFactory()
		{

		}

		public abstract List<IExpressionUIState> FromToken(ITreeToken token, IGetWindowModel window);
	}
}

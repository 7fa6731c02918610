/*
 * Abstract base for factories that turn a tree token into a display state. Subclasses implement
 * FromToken, whose defaults ask for an editing state with no cursor override and nothing to
 * recycle.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts;
using Drawing = System.Drawing;

namespace Zenmerio.Calculator.Core.Expressions
{
	public abstract partial class ExpressionUIStateFactory : IExpressionUIStateFactory
	{
		protected ExpressionUIStateFactory()
		{ }

		public abstract IExpressionUIState FromToken(ITreeToken token, IGetWindowModel window, bool editing = true, int? cursorLogicalIndexOverride = null, IExpressionUIState recycleMe = null);
	}
}

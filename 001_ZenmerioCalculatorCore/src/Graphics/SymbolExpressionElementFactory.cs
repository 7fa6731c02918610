using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// Typed on the base IExpressionUIState, so any state passes the cast and none becomes null.
	/// </summary>
	public class SymbolExpressionElementFactory : AbstractExpressionElementFactory<IExpressionUIState, ExpressionContentElement> // This must return ExpressionContentElement, not ExpressionPanelElement<ExpressionContentElement> because it is never in a Scroller, and, moreover, scrollers will check that their innermost child is not a scroller.  We want scrollers to be able to check for that.
	{
		/// <summary>
		/// The third argument is passed as its type's default; the context is not used.
		/// </summary>
		public override ExpressionContentElement CreateExpressionContentElement(IElement parent, IExpressionUIState state, ICurrentExpressionContext context) => new SymbolExpressionElement(parent, state, default);
	}
}

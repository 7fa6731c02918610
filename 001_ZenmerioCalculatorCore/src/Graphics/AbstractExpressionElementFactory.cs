/*
 * Defines a generic base for factories that turn an expression UI state into an on-screen element.
 * Subclasses supply only the content element for one state type. The two generic overrides
 * downcast an untyped state and forward to the typed methods. The typed method then wraps the
 * content element in an outer expression element.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	public abstract partial class AbstractExpressionElementFactory<TExpressionUIState, TExpressionContentElement> : AbstractExpressionElementFactory
		where TExpressionUIState : class, IExpressionUIState where TExpressionContentElement : ExpressionContentElement
	{
		/// <summary>
		/// Builds the content element through the subclass, then wraps it with the parent and
		/// scroll direction; touchHandling is not passed on.
		/// </summary>
		public ExpressionElement<TExpressionContentElement> CreateExpressionElement(IElement parent, TExpressionUIState state, ICurrentExpressionContext context, ScrollDirection direction, ExpressionTouchHandling touchHandling)
		{
			TExpressionContentElement contentElement = CreateExpressionContentElement(parent, state, context);
			return new ExpressionElement<TExpressionContentElement>(parent, contentElement, direction);
		}

		/// <summary>
		/// The `as` cast gives null for a state of another type, so the typed methods receive null
		/// rather than throwing here.
		/// </summary>
		public sealed override IExpressionElement CreateGenericExpressionElement(IElement parent, IExpressionUIState state, ICurrentExpressionContext context, ScrollDirection direction, ExpressionTouchHandling touchHandling) => CreateExpressionElement(parent, state as TExpressionUIState, context, direction, touchHandling);

		public override ExpressionContentElement CreateGenericExpressionContentElement(IElement parent, IExpressionUIState state, ICurrentExpressionContext context) => CreateExpressionContentElement(parent, state as TExpressionUIState, context);

		public abstract TExpressionContentElement CreateExpressionContentElement(IElement parent, TExpressionUIState state, ICurrentExpressionContext context);
	}
}

/*
 * Factory for concrete grid states that builds an expression grid element from the parent, state
 * and context.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{
	using Common;
	using Common.Graphics.Expressions;

	public class GridExpressionElementFactory : AbstractExpressionElementFactory<ConcreteExpressionUIStateGrid, ExpressionGridElement>
	{
		/// <summary>
		/// The grid element gets zero thickness, so no padding is added around it.
		/// </summary>
		public override ExpressionGridElement CreateExpressionContentElement(IElement parent, ConcreteExpressionUIStateGrid state, ICurrentExpressionContext context) => new ExpressionGridElement(parent, state, context, ThicknessF.Zero);
	}
}

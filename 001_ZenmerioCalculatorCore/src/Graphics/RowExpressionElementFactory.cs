/*
 * Factory for state lists whose content element is an expression row built from the parent, the
 * state and the context.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class RowExpressionElementFactory : AbstractExpressionElementFactory<ExpressionUIStateList, ExpressionRowElement>
	{
		public override ExpressionRowElement CreateExpressionContentElement(IElement parent, ExpressionUIStateList state, ICurrentExpressionContext context) => new ExpressionRowElement(parent, state, context);
	}
}

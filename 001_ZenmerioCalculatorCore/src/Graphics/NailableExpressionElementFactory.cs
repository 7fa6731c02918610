/*
 * Factory that turns a nailable expression state into a plain expression node element; its content
 * type is the base ExpressionContentElement.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class NailableExpressionElementFactory : AbstractExpressionElementFactory<NailableExpressionUIState, ExpressionContentElement>
	{
		public override ExpressionContentElement CreateExpressionContentElement(IElement parent, NailableExpressionUIState state, ICurrentExpressionContext context)
		{
			// Only the parent and state reach the node element; the context is not passed on.
			var oNodeElement = new ExpressionNodeElement(parent, state);
			return oNodeElement;
		}
	}
}

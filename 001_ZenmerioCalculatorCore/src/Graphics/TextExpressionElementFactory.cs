/*
 * Factory that turns a text expression UI state into a text expression content element, passing on
 * the parent, state and context.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class TextExpressionElementFactory : AbstractExpressionElementFactory<TextExpressionUIState, TextExpressionContentElement>
	{
		public override TextExpressionContentElement CreateExpressionContentElement(IElement parent, TextExpressionUIState state, ICurrentExpressionContext context) => new TextExpressionContentElement(parent, state, context);
	}
}

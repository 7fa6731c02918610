/*
 * Factory that turns a matrix expression UI state into a matrix expression element, passing on the
 * parent and the current context.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class MatrixExpressionElementFactory : AbstractExpressionElementFactory<MatrixExpressionUIState, MatrixExpressionElement>
	{
		public override MatrixExpressionElement CreateExpressionContentElement(IElement parent, MatrixExpressionUIState state, ICurrentExpressionContext context) => new MatrixExpressionElement(parent, state, context);
	}
}

/*
 * Factory for state lists whose content element is an expression column built from the parent, the
 * state and the context.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class ColumnExpressionElementFactory : AbstractExpressionElementFactory<ExpressionUIStateList, ExpressionColumnElement>
	{
		/// <summary>
		/// The column element receives the context unchanged, so it can read the current
		/// expression.
		/// </summary>
		public override ExpressionColumnElement CreateExpressionContentElement(IElement parent, ExpressionUIStateList state, ICurrentExpressionContext context) => new ExpressionColumnElement(parent, state, context);
	}
}

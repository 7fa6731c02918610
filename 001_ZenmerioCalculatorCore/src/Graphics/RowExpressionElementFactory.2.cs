/*
 * Registers row layout with the generic element factory. The base class casts the generic state to
 * ExpressionUIStateList and wraps the ExpressionRowElement built here in an ExpressionElement.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{
public class RowExpressionElementFactory : AbstractExpressionElementFactory<ExpressionUIStateList, ExpressionRowElement>
{
    public override ExpressionRowElement CreateExpressionContentElement(ExpressionUIStateList state, ICurrentExpressionContext context, ScrollDirection direction, bool movesCursorWhenTouched)
    {
        var result = new ExpressionRowElement(state, context, direction, movesCursorWhenTouched);
        return result;
    }
}
}

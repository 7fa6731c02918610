/*
 * A text expression element that builds its own TextExpressionContentElement with horizontal
 * scrolling, passes null as the first argument to both constructors, and applies the cursor-touch
 * flag after construction.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core
{
public class TextExpressionElement : ExpressionElement<TextExpressionContentElement>
{
    public TextExpressionElement(TextExpressionUIState state, ICurrentExpressionContext context, bool movesCursorWhenTouched) : base(null, new TextExpressionContentElement(null, state, context), ScrollDirection.Horizontal)
    {
        // This constructor passes the state and context to TextExpressionContentElement without
        // the flag, so MovesCursorWhenTouched is set on the finished content element instead.
        ContentElement.MovesCursorWhenTouched = movesCursorWhenTouched;
    }
}
}

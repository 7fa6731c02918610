/*
 * What the equals/right-paren key shows: a right parenthesis, equals, a smiley, or nothing at all.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Core.Graphics
{
    public enum EqualsRightParenKeyState
    {
        RightParen,
        Equals,
        Smiley,
        None
    }
}

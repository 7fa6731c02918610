/*
 * The two colours the equals/close-paren key can take: grey or brown.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Keyboard
{
    public enum EqualCloseParenKeyColor
    {
        Grey,
        Brown
    }
}

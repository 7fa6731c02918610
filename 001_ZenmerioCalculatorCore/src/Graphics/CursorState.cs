/*
 * Cursor display states: off, on, or one of three blinking phases, one of them a longer on phase.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Commands;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Core.Graphics
{
    public enum CursorState
    {
        Off,
        On,
        BlinkingOff,
        BlinkingOn,
        BlinkingOnLong
    }
}

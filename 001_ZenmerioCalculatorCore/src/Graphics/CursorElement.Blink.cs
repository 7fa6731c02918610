/*
 * Makes the cursor blink. A timer callback moves the cursor state forward one blink step and
 * repaints only when that step switches the cursor between on and off. The timer is a static
 * property, so all cursors share one value.
 */
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Common.Timers;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    partial class CursorElement
    {
        public CursorElement(Color onColor, CursorState state = CursorState.BlinkingOnLong) : this(null, onColor, state)
        {
            OnBackgroundColor = onColor;
            State = state;
        }

        CursorState _State;

        public static Timer CursorTimer { get; set; }

        public Color OnBackgroundColor { get; set; }

        public void TimerCallback(object meaninglessObject)
        {

            var state = State;
            var oldOn = state.IsOn();

            var newState = state.PerformBlink();
            State = newState;
            var newOn = newState.IsOn();
            // A step that changes the state but not whether the cursor is visible skips the
            // redraw.
            if (oldOn != newOn)
            {
                Invalidate();
            }
        }
    }
}

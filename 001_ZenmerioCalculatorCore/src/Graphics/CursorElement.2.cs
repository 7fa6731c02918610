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
    /// <summary>
    /// Cursor drawn only by its background colour: OnBackgroundColor while on, transparent while
    /// off.
    /// </summary>
    public class CursorElement : Element
    {
        public CursorElement(Color onColor, CursorState state = CursorState.BlinkingOnLong)
        {
            OnBackgroundColor = onColor;
            State = state;
        }

        CursorState _State;
        public CursorState State
        {
            get { return _State; }
            // The timer is only started or stopped when the blinking flag changes, so a change
            // between two blinking states keeps the running timer.
            set
            {
                var old = _State;
                var oldBlink = old.IsBlinking();
                var newBlink = value.IsBlinking();

                _State = value;

                if (newBlink != oldBlink)
                {
                    if (newBlink)
                    {
                        StartTimer();
                    }
                    else
                    {
                        StopTimer();
                    }
                }
            }
        }

        public override ElementType GetElementType()
        {
            return ElementType.Plain;
        }

        public Timer CursorTimer { get; set; }

        public void StartTimer()
        {
            var millisecs = 500;

            // Stops any existing timer first, so repeated starts never leave two timers toggling
            // the same cursor.
            StopTimer();

            var timer = new Timer(TimerCallback, this,
                                           millisecs, millisecs,
                                           true);

            CursorTimer = timer;
        }

        public override Color BackgroundColor
        {
            get
            {
                var state = State;
                var isOn = state.IsOn();
                var ret = isOn ? OnBackgroundColor : Color.Transparent;
                return ret;
            }
            // Setter is ignored on purpose; the colour always comes from State and
            // OnBackgroundColor.
            set
            {
                //Do nothing

            }
        }

        public void StopTimer()
        {
            var timer = CursorTimer;
            if (timer != null)
            {
                timer.Cancel();
                CursorTimer = null;
            }
        }

        public override void Pause()
        {
            base.Pause();
            StopTimer();
        }

        public override void Resume()
        {
            base.Resume();
            // Resume starts the timer even when State is not blinking.
            StartTimer();
        }

        public Color OnBackgroundColor { get; set; }

        public void TimerCallback(object meaninglessObject)
        {

            var state = State;
            var oldOn = state.IsOn();

            var newState = state.PerformBlink();
            State = newState;
            var newOn = newState.IsOn();
            // Redraws only when visibility actually flips, not on every tick.
            if (oldOn != newOn)
            {
                Invalidate();
            }
        }

        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
            // Measured is forced to the assigned size so the cursor always fills whatever frame it
            // is given.
            Measured = assigned.Size;
        }

        public override void Draw(GraphicsContext g)
        {
        }

        public override void UnregisterNativeElement(INativeElement nativeElement, bool unregisterChildren)
        {
            // Stops the timer before unregistering so no callback invalidates an element that is
            // no longer attached.
            StopTimer();
            base.UnregisterNativeElement(nativeElement, unregisterChildren);
        }
    }
}

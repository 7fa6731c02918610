/*
 * Recognizes a single-finger tap from the begin and end touch events. A begin with exactly one
 * touch moves State to Interpreting, starts the stopwatch and records the start point. The
 * matching end fires the listener only if all of these hold: still Interpreting, within
 * TapMaxMilliseconds, exactly one touch, and moved less than MaxTouchMovement. Every handler
 * returns false.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.Gestures
{
    public class TapGestureRecognizer : GestureRecognizer
    {
        public enum TapGestureRecognizerState
        {
            Waiting, Interpreting, Failed
        }

        public TapGestureRecognizer(IGestureRecognizerListener listener) : base(listener)
        {
            Initialize();
        }

        public Stopwatch TouchTimeStopwatch { get; set; }
        public int TapMaxMilliseconds { get; set; }
        public float MaxTouchMovement { get; set; }
        public PointF InitialTouchLocation { get; set; }
        public TapGestureRecognizerState State { get; set; }

        private void Initialize()
        {
            State = TapGestureRecognizerState.Waiting;
            TouchTimeStopwatch = new Stopwatch();

            // For example, a release at 300 ms can fire, but one at 400 ms cannot.
            TapMaxMilliseconds = 350;
            // A quarter of an inch, converted into main-screen units by ScreenInches.
            MaxTouchMovement = ScreenAdditions.ScreenInches(Screen.MainScreen, 0.25f);
        }
        public override bool TouchesBegan(List<PointF> locationsOfSortedTouches)
        {
            var count = locationsOfSortedTouches.Count;
            // Two or more touches set State to Failed, so the following TouchesEnded skips Fire
            // and only returns to Waiting.
            if (count == 1)
            {
                State = TapGestureRecognizerState.Interpreting;
                TouchTimeStopwatch.Start();
                var firstTouch = locationsOfSortedTouches[0];
                InitialTouchLocation = firstTouch;
            }
            else
            {
                State = TapGestureRecognizerState.Failed;
                TouchTimeStopwatch.Reset();
            }
            return false;
        }

        public override bool TouchesEnded(List<PointF> locationsOfSortedTouches)
        {
            var state = State;
            var stopwatch = TouchTimeStopwatch;
            if (state == TapGestureRecognizerState.Interpreting)
            {
                var elapsed = (int)stopwatch.ElapsedMilliseconds;
                if (elapsed <= TapMaxMilliseconds)
                {
                    var count = locationsOfSortedTouches.Count;
                    if (count == 1)
                    {
                        var p1 = InitialTouchLocation;
                        var p2 = locationsOfSortedTouches[0];
                        var dist = PointFAdditions.Distance(p1, p2);
                        // The comparison is strict, so movement exactly equal to MaxTouchMovement
                        // does not count as a tap.
                        if (dist < MaxTouchMovement)
                        {
                            Fire();
                        }
                    }
                }
            }
            // conditional falls thru
            State = TapGestureRecognizerState.Waiting;
            // Reset stops the stopwatch and zeroes it, so the next TouchesBegan times the new
            // touch from zero.
            stopwatch.Reset();
            return false;
        }

        public override void TouchesCancelled(List<PointF> locationsOfSortedTouches)
        {
            // Failed persists until the next TouchesBegan sets a new state or TouchesEnded returns
            // to Waiting, and no Fire can happen while Failed.
            State = TapGestureRecognizerState.Failed;
            TouchTimeStopwatch.Reset();
        }


    }
}

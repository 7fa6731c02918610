/*
 * Recognizes a single finger held roughly still for a set time. A one-touch TouchesBegan calls
 * Start, which resets the recognizer, records the start point, enters Interpreting and starts a
 * timer. When the timer fires, TimerFired stops it and, on the main thread or directly depending
 * on FireOnUIThread, moves the state from Interpreting to Fired. Extra fingers, lifting, or moving
 * farther than MaxMovePixels before firing all call Reset, which stops the timer. The timer object
 * in _RecognitionTimer is shared by Start, StopTimer and TimerFired, so it is cleared whenever it
 * is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Gestures
{
    public class LongPressGestureRecognizer : GestureRecognizer
    {
        public float MaxMovePixels { get; set; }

        public DateTime TouchesBeganTime { get; set; }
        public PointF TouchesBeganLocation { get; set; }

        public int FireAfterMilliseconds { get; set; }
        public bool FireOnUIThread { get; set; }


        Zenmerio.Common.Timers.Timer _RecognitionTimer { get; set; }

        public void ForceFireTestingPurposesOnly() 
        {
            TimerFired();
        }


        /// <summary>
        /// A maxMovePixels of float.MinValue means none was given; the limit then comes from
        /// ScreenAdditions.ScreenCM for 1.0 on the main screen. The timer delay defaults to 500 ms.
        /// </summary>
        public LongPressGestureRecognizer (IGestureRecognizerListener listener, int milliseconds = 500, bool fireOnUIThread = true, float maxMovePixels = float.MinValue) : base (listener)
        {
            if (maxMovePixels == float.MinValue)
            {
                maxMovePixels = ScreenAdditions.ScreenCM (Screen.MainScreen, 1.0f);
            }

            FireAfterMilliseconds = milliseconds;

            MaxMovePixels = maxMovePixels;

            FireOnUIThread = fireOnUIThread;
        }




        public void StopTimer()
        {
            // Calling this with no timer running does nothing, so Reset and TouchesCancelled can
            // call it at any time.
            if (_RecognitionTimer != null)
            {
                _RecognitionTimer.Cancel();
                _RecognitionTimer = null;
            }
        }

        void MainThreadTimerFired ()
        {
            // Only Interpreting moves to Fired. If the touch was lifted or reset before this
            // callback ran, the state has already left Interpreting and nothing fires.
            if (State == GestureRecognizerState.Interpreting)
            {
                SetState(GestureRecognizerState.Fired, FuzzyBool.True);
            }
        }

        void TimerFired ()
        {
            // Stop immediately in case we get more events
            StopTimer();

            // Ensure we are executing our callback on
            // the UI Thread.
            if (FireOnUIThread)
            {
                // The listener is read here and handed to PerformOnMainThread along with the
                // callback.
                IGestureRecognizerListener listener = Listener;
                WJOperatingSystem.Current.PerformOnMainThread
                (() =>
                 {
                     MainThreadTimerFired();
                 }
                 , listener);
            }
            else
            {
                MainThreadTimerFired();
            }
        }

        public void StartTimer()
        {
            var milliseconds = FireAfterMilliseconds;

            // The timer gets FireAfterMilliseconds and Int32.MaxValue. TimerFired stops the timer
            // on its first call, so at most one firing reaches MainThreadTimerFired.
            var timer = new Zenmerio.Common.Timers.Timer((_) =>
            {
                TimerFired();
            }, null, milliseconds, Int32.MaxValue, false);

            // An earlier timer is not cancelled here. Start avoids two live timers by calling
            // Reset, which stops the old one, before it calls this.
            _RecognitionTimer = timer;
        }

        public override void Reset()
        {
            // DateTime.MaxValue marks that no touch is in progress until Start stores
            // DateTime.Now.
            TouchesBeganTime = DateTime.MaxValue;

            StopTimer();
            base.Reset();
        }


        public void Start(PointF touchPoint)
        {
            // The state is set to Interpreting before the timer starts. This way even a very short
            // delay finds the state that MainThreadTimerFired checks.
            Reset();
            TouchesBeganLocation = touchPoint;
            RecentLocation = touchPoint;
            SetState(GestureRecognizerState.Interpreting);
            TouchesBeganTime = DateTime.Now;
            StartTimer();
        }

        public override bool TouchesBegan(List<PointF> locationsOfSortedTouches)
        {
            if (locationsOfSortedTouches.Count == 1)
            {
                var locationOfTouch = locationsOfSortedTouches[0];
                // Exactly one touch starts a new press; two or more reset it. Either way the event
                // is reported as handled.
                Start(locationOfTouch);
            }
            else
            {
                Reset();
            }

            return true;
        }

        public override bool TouchesMoved(List<PointF> locationsOfSortedTouches)
        {
            if (locationsOfSortedTouches.Count == 1)
            {
                var locationsOfTouch = locationsOfSortedTouches[0];
                RecentLocation = locationsOfTouch;

                var distFromStart = PointFAdditions.Distance(TouchesBeganLocation, locationsOfTouch);
                var maxMovePixels = this.MaxMovePixels;
                // Example: with MaxMovePixels 40, a start at (0,0) and a move to (30,30), the
                // distance is about 42.4, which is more than 40, so the press is dropped unless it
                // has already fired.
                var movedTooFar = distFromStart > maxMovePixels;
                if (movedTooFar)
                {
                    // Once Fired, moving no longer cancels, so dragging after recognition keeps
                    // the Fired state.
                    var didFire = State == GestureRecognizerState.Fired;
                    if (!didFire)
                    {
                        Reset();
                    }
                }
            }
            else
            {
                Reset();
            }

            return true;
        }


        public override bool TouchesEnded (List<PointF> locationsOfSortedTouches)
        {
            // Lifting always resets, whether or not the gesture fired.
            Reset();
            return true;
        }

        public override void TouchesCancelled (List<PointF> locationsOfSortedTouches)
        {
            // Only the timer stops here. State and locations stay as they were, so the recognizer
            // can remain in Interpreting without a timer.
            StopTimer();
        }

    }
}

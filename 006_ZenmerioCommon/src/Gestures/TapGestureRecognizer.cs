/*
 * Counts consecutive single-finger taps in NTaps. A one-touch TouchesBegan enters Interpreting and
 * restarts the stopwatch to time the press. TouchesEnded counts a tap, sets Fired and restarts the
 * stopwatch to time the gap before the next touch, but only if it comes within TapMaxMilliseconds
 * and the finger moved less than MaxTouchMovement. If the next touch-down comes too late, the
 * count starts again at zero. Any invalid end or multi-finger touch calls Reset, which clears the
 * count and the stopwatch.
 */
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Common.Gestures
{
    public class TapGestureRecognizer : GestureRecognizer
    {
        public int NTaps { get; set; }
        Stopwatch __TouchTimeStopwatch { get; set; }
        public int TapMaxMilliseconds { get; set; }
        public int BetweenTapMaxMilliseconds { get; set; }
        public float MaxTouchMovement { get; set; }



        void Initialize()
        {
            // The defaults are 350 ms for a press and for the gap between taps, and a movement
            // limit of a quarter inch on the main screen from ScreenAdditions.ScreenInches.
            TapMaxMilliseconds = 350;
            BetweenTapMaxMilliseconds = 350;
            MaxTouchMovement = ScreenAdditions.ScreenInches (Screen.MainScreen, 0.25f);
        }

        public Stopwatch TouchTimeStopwatch
        {
            get{
                // The stopwatch is created on first access, so Reset and the touch handlers never
                // see null.
                if (__TouchTimeStopwatch == null) {
                    __TouchTimeStopwatch = new Stopwatch ();
                }

                return __TouchTimeStopwatch;
            }
        }



        /// <summary>
        /// Only Interpreting counts as a finger being down; Waiting, Fired and any other state
        /// count as up.
        /// </summary>
        bool FingerIsDown()
        {
            switch (State)
            {
                
            case GestureRecognizerState.Waiting:
                return false;
            case GestureRecognizerState.Interpreting:
                return true;
            case GestureRecognizerState.Fired:
                return false;
            }
            return false;
        }

        int ResetAfterMilliseconds()
        {
            if (FingerIsDown())
            {
                // While the finger is down the press limit applies; otherwise the between-tap
                // limit does.
                return this.TapMaxMilliseconds;
            }
            else
            {
                return this.BetweenTapMaxMilliseconds;
            }
        }

        public TapGestureRecognizer(IGestureRecognizerListener listener)
            : base(listener)
        {
            Initialize();
        }

        /// <summary>
        /// A stopwatch that is not running, for example right after Reset, never asks for a reset.
        /// The same TapMaxMilliseconds limit is checked both on touch-down, for the gap since the
        /// last tap, and on touch-up, for the press length. Example: 400 ms elapsed against 350
        /// gives true.
        /// </summary>
        public bool ShouldResetPerElapsedTime()
        {
            var shouldReset = false;
            var sw = this.TouchTimeStopwatch;
            var running = sw.IsRunning;
            if (running)
            {
                var maxTimeAllowed = TapMaxMilliseconds;
                var elapsed = sw.ElapsedMilliseconds;
                if (elapsed > maxTimeAllowed)
                {
                    shouldReset = true;
                }
            }
            return shouldReset;
        }

        public override void Reset()
        {
            NTaps = 0;
            TouchTimeStopwatch.Reset();
            base.Reset();
        }

        public override bool TouchesBegan(System.Collections.Generic.List<PointF> locationsOfSortedTouches)
        {
            // The average is stored before the count check. With one touch it equals that touch;
            // with several touches the recognizer resets below.
            PointF average = locationsOfSortedTouches.Average();
            InitialTouchLocation = average;
            RecentLocation = average;

            if (locationsOfSortedTouches.Count == 1)
            {
                if (ShouldResetPerElapsedTime())
                {
                    NTaps = 0;
                }

                SetState(GestureRecognizerState.Interpreting);

                // The stopwatch restarts, so from now on it times this press.
                TouchTimeStopwatch.Restart();
                var touchLocation = locationsOfSortedTouches[0];
                InitialTouchLocation = touchLocation;
            }
            else
            {
                Reset();
            }

            return true;
        }

        public override bool TouchesEnded(System.Collections.Generic.List<PointF> locationsOfSortedTouches)
        {
            if (locationsOfSortedTouches.Count > 0)
            {
                RecentLocation = locationsOfSortedTouches.Average();
            }
            var state = State;

            var sw = TouchTimeStopwatch;

            var isValidTap = false;

            // Example: a 200 ms press that moved 10 px, with a 24 px limit, passes both checks and
            // adds one to NTaps. A 400 ms press fails the time check and resets.
            if (state == GestureRecognizerState.Interpreting && !ShouldResetPerElapsedTime())
            {

                var touchCount = locationsOfSortedTouches.Count;
                // An end with zero touches still counts as a tap. Movement is then not checked,
                // because there is no end point.
                if (touchCount <= 1)
                {
                    var touchLocation = InitialTouchLocation;

                    var touchMoved = false;

                    if (touchCount > 0)
                    {
                        var tappedEnd = locationsOfSortedTouches[0];
                        var movedFrom = PointFAdditions.Distance(touchLocation, tappedEnd);
                        var maxMove = MaxTouchMovement;
                        // The check uses >=, so moving exactly MaxTouchMovement counts as moved
                        // and rejects the tap.
                        touchMoved = movedFrom >= maxMove;
                    }
                    if (!touchMoved)
                    {
                        NTaps = NTaps + 1;
                        SetState(GestureRecognizerState.Fired);
                        // The stopwatch restarts so it now times the gap until the next
                        // touch-down.
                        sw.Restart();
						isValidTap = true;
                    }
                }
            }

			// A failed end sets NTaps back to 0, so a double tap cannot continue past a bad tap.
			if (isValidTap == false) {
				Reset ();
			}

            return true;
        }
    }
}

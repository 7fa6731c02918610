/*
 * Drives a button through a touch sequence, with TouchesInProgress as the flag the handlers share.
 * Beginning sets the flag and fires DepressAction. Moving the first touch more than one screen
 * centimetre from the button's bounds clears it. Ending calls WasPressed only if the flag is still
 * set, the sequence was not handled as an interrupt, and the touch is within that distance. When
 * the front end reports presses itself, the stray and press checks here are skipped.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public static class IButtonElementAdditions
	{
        public static bool ButtonTouchesBegan(this IButtonElement button, List<PointF> locationsOfSortedTouches)
        {
            button.TouchesInProgress = true;
            button.CallBaseTouchesBegan(locationsOfSortedTouches);
            bool shouldRedraw = OSWidgets.Current.CoreShouldAnimateButtons();
            button.InvalidateIf(shouldRedraw);
            button.DepressAction.SafeInvoke(button);
            return true;
        }

        /// <summary>
        /// The stray threshold is one centimetre in screen units, compared as a square against
        /// squared distances so no square root is needed.
        /// </summary>
        static float TouchHasStrayedTooFar()
        {
            return Screen.MainScreen.ScreenCM(1);
        }

        public static bool ButtonTouchesMoved(this IButtonElement button, List<PointF> locationsOfSortedTouches)
        {
            if (button.TouchesInProgress)
            {
                if (!OSWidgets.Current.FrontEndCallsButtonPressed())
                {
                    var hasStrayedTooFar = TouchHasStrayedTooFar();
                    if (locationsOfSortedTouches.Count >= 1 && button.Bounds().DistanceSquaredFromPoint(locationsOfSortedTouches[0]) > hasStrayedTooFar * hasStrayedTooFar)
                    {
                        button.TouchesInProgress = false;
                        button.StopInterruptTimer();
                        button.Invalidate(InvalidationType.FrameBackgroundDraw);
                    }
                }
            }
            return true;
        }

        public static bool ButtonTouchesEnded(this IButtonElement button, List<PointF> locationsOfSortedTouches)
        {
            bool frontEndCallsButtonPressed = OSWidgets.Current.FrontEndCallsButtonPressed();

            // The interrupt state counts only when this code, not the front end, decides presses.
            var interrupted = !frontEndCallsButtonPressed && button.GetCurrentTouchSequenceHandledAsInterrupt();
            if (button.TouchesInProgress && !frontEndCallsButtonPressed && !interrupted)
            {
                var bounds = button.Bounds();
                var hasStrayedTooFar = TouchHasStrayedTooFar();
                // An empty touch list counts as a press. A touch exactly at the threshold neither
                // cancels in ButtonTouchesMoved nor presses here.
                if (locationsOfSortedTouches.IsEmptyEnumerable() || bounds.DistanceSquaredFromPoint(locationsOfSortedTouches[0]) < hasStrayedTooFar * hasStrayedTooFar)
                {
                    button.WasPressed();
                }
            }
            // The flag and the interrupt timer are reset on every ending, whether or not the
            // button was pressed.
            button.TouchesInProgress = false;
            button.StopInterruptTimer();
            button.CallBaseTouchesEnded(locationsOfSortedTouches);
            {
                bool shouldRedraw = OSWidgets.Current.CoreShouldAnimateButtons();
                button.InvalidateIf(shouldRedraw);
            }
			return true;
		}

		public static void ButtonTouchesCancelled(this IButtonElement button, List<PointF> locationsOfSortedTouches)
		{
			button.CallBaseTouchesCancelled(locationsOfSortedTouches);
			button.TouchesInProgress = false;
            button.Invalidate(InvalidationType.FrameBackgroundDraw);
		}
	}
}

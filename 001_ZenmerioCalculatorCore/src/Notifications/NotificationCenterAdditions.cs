/*
 * Adds debounced push and pop screen requests to NotificationCenter. Each method compares the
 * sender with the last sender that actually posted. If they are the same and the stopwatch has run
 * no longer than CalculatorEnvironment.RepeatNavigationMilliseconds, the request is dropped. The
 * last sender and the stopwatches are static, so the window is shared across every
 * NotificationCenter instance, while push and pop are tracked separately.
 */
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Contexts;
using System.Diagnostics;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Notifications
{
    public static class NotificationCenterAdditions
    {
        private static object _PrevPopSender
        {
            get;
            set;
        }
        private static IContext _PrevPushSender
        {
            get;
            set;
        }
        private static Stopwatch _PrevPushRequestStopwatch
        {
            get;
            set;
        }
        private static Stopwatch _PrevPopRequestStopwatch
        {
            get;
            set;
        }

        /// <summary>
        /// Created lazily and not started, so IsRunning stays false until the first posted push,
        /// which means the first request is never ignored.
        /// </summary>
        private static Stopwatch _GetPrevPushRequestStopwatch()
        {
            if(_PrevPushRequestStopwatch == null)
            {
                _PrevPushRequestStopwatch = new Stopwatch(
                    )
                {

                };
            }
            var retval = _PrevPushRequestStopwatch;
            return retval;
        }
        private static Stopwatch _GetPrevPopRequestStopwatch()
        {
            if (_PrevPopRequestStopwatch == null)
            {
                _PrevPopRequestStopwatch = new Stopwatch(
                    )
                {

                };
            }
            var retval = _PrevPopRequestStopwatch;
            return retval;
        }

        private static bool ShouldIgnorePushRequest(IContext sender, IScreenContext pushContext)
        {

            // ReferenceEquals treats two null senders as equal, so repeated null senders are
            // throttled like any other sender.
            if (object.ReferenceEquals(sender, _PrevPushSender))
            {
                var stopwatch = _GetPrevPushRequestStopwatch();
                if (stopwatch.IsRunning)
                {
                    var elapsedMS = stopwatch.ElapsedMilliseconds;
                    var repeatMS = CalculatorEnvironment.RepeatNavigationMilliseconds;
                    // The bound is inclusive: with a 500 ms window and a post at 0 ms, the same
                    // sender's requests at 300 ms and 500 ms are ignored, and one at 501 ms posts.
                    if (elapsedMS <= repeatMS)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private static bool ShouldIgnorePopRequest(object sender)
        {
            if (object.ReferenceEquals(sender, _PrevPopSender))
            {
                var stopwatch = _GetPrevPopRequestStopwatch();
                if (stopwatch.IsRunning)
                {
                    var elapsedMS = stopwatch.ElapsedMilliseconds;
                    var repeatMS = CalculatorEnvironment.RepeatNavigationMilliseconds;
                    if (elapsedMS <= repeatMS)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static void PostPushScreenRequest(
            this NotificationCenter center,
            IContext sender,
            IScreenContext pushContext,
            bool fastRepushOK = false
            )
        {
            // A null screen context triggers the debug breakpoint and returns without posting or
            // touching the throttle state.
            if (null == pushContext)
            {
                CommonDebug.ShouldNeverHappenBreakpoint();
                return;
            }
            var shouldIgnore = false;
            // fastRepushOK skips only the check; a posted request still records the sender and
            // restarts the window.
            if (!fastRepushOK)
            {
                shouldIgnore = ShouldIgnorePushRequest(sender, pushContext);
            }
            if (!shouldIgnore)
            {
                // Ignored requests do not restart the stopwatch, so the window is measured from
                // the last posted request, not the last attempt.
                _PrevPushSender = sender;
                var stopwatch  = _GetPrevPushRequestStopwatch();
                stopwatch.Restart();
                center.Post(
                    CalculatorNotificationKey.PushScreenRequest,
                    sender: sender,
                    data: pushContext
                    );
            }
        }
        public static void PostPopScreenRequest(
            this NotificationCenter center,
            object sender,
            bool fastRepopOK = false
            )
        {
            var shouldIgnore = false;
            if (!fastRepopOK)
            {
                shouldIgnore = ShouldIgnorePopRequest(sender);
            }
            if (!shouldIgnore)
            {
                // Same bookkeeping as for pushes, but kept in separate fields, so a pop right
                // after a push from the same sender is not throttled.
                _PrevPopSender = sender;
                var stopwatch = _GetPrevPopRequestStopwatch();
                stopwatch.Restart();
                center.Post(
                    notification: CalculatorNotificationKey.PopScreenRequest,
                    sender: sender
                    );
            }
        }
    }
}

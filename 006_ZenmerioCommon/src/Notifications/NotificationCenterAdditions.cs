/*
 * Posts push, pop and pop-to-bookmark screen requests on a NotificationCenter. It drops a request
 * when the same sender repeats it within AppEnvironment.RepeatNavigationMilliseconds. Pushes and
 * pops keep separate static state, a last sender and a stopwatch, which every center shares. The
 * stopwatch restarts only when a request is actually posted, so dropped repeats don't extend the
 * window. Pop-to-bookmark requests share the pop state with plain pops.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Tabs;
using Zenmerio.Common.Navigation;

using System.Diagnostics; 

namespace Zenmerio.Common.Notifications
{
    public static class NotificationCenterAdditions 
    {

        /// <summary>
        /// Last sender whose pop was posted, compared by reference.
        /// </summary>
        static object _PrevPopSender { get; set; } 

        static IContext _PrevPushSender { get; set; }

        static Stopwatch _PrevPushRequestStopwatch { get; set; }

        static Stopwatch _PrevPopRequestStopwatch { get; set; } 

        /// <summary>
        /// Created lazily and not running, so the first request can never count as a repeat.
        /// </summary>
        static Stopwatch _GetPrevPushRequestStopwatch() { 
            if (_PrevPushRequestStopwatch == null) {
                _PrevPushRequestStopwatch = new Stopwatch();
            }
            return _PrevPushRequestStopwatch; 
        }
        
        static Stopwatch _GetPrevPopRequestStopwatch() {
            if (_PrevPopRequestStopwatch == null) {
                _PrevPopRequestStopwatch = new Stopwatch();
            }
            return _PrevPopRequestStopwatch;
        }
        
        /// <summary>
        /// Only the sender and elapsed time decide; the pushed context isn't compared. Example: if
        /// the window were 500 ms, the same sender pushing any screen 300 ms after its last posted
        /// push would be dropped, and 600 ms after it would be posted.
        /// </summary>
        static bool ShouldIgnorePushRequest(IContext sender, IScreenContext pushContext) { 
            if (sender == _PrevPushSender) { 
                Stopwatch sw = _GetPrevPushRequestStopwatch(); 
                if (sw.IsRunning) { 
                    var elapsed = sw.ElapsedMilliseconds;
                    if (elapsed <= AppEnvironment.RepeatNavigationMilliseconds) { 
                        return true;
                    }
                }
            }
            return false; 
        }

        /// <summary>
        /// A pop is dropped only when the same sender asks again while the stopwatch is running and
        /// no more than the window has passed.
        /// </summary>
        static bool ShouldIgnorePopRequest(object sender) {  
            // Because the screens don't have the single tab context info, 
            // we can ONLY test whether the same pop was requested twice in a row. 
            if (sender == _PrevPopSender) {
                Stopwatch sw = _GetPrevPopRequestStopwatch();
                if (sw.IsRunning) {
                    var elapsed = sw.ElapsedMilliseconds;
                    if (elapsed <= AppEnvironment.RepeatNavigationMilliseconds) {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// A null context hits the breakpoint and posts nothing. With fastRepushOK the check is
        /// skipped, but the sender and stopwatch are still updated, so a later normal push from
        /// that sender can be dropped.
        /// </summary>
        public static void PostPushScreenRequest(this NotificationCenter center, IContext sender, IScreenContext pushContext, bool fastRepushOK = false) {
            if (pushContext == null) {
                CommonDebug.ShouldNeverHappenBreakpoint();
                return; 
            }
            bool ignoreIt = false;
            if (!fastRepushOK) { 
                ignoreIt = ShouldIgnorePushRequest(sender, pushContext);
            }
            if (!ignoreIt) {
                _PrevPushSender = sender;
                Stopwatch sw = _GetPrevPushRequestStopwatch();
                sw.Restart();
                center.Post(NotificationKey.PushScreenRequest, sender, pushContext);
            }
        }

        /// <summary>
        /// Shared by both public pop methods. toBookmark picks the notification key, and the
        /// request is posted with no payload.
        /// </summary>
        static void PostPopScreenRequest(this NotificationCenter center, object sender, bool toBookmark, bool fastRepopOK) { 
            bool ignoreIt = false;
            if (!fastRepopOK) { 
                ignoreIt = ShouldIgnorePopRequest(sender);
            }
            if (!ignoreIt) {
                _PrevPopSender = sender;
                Stopwatch sw = _GetPrevPopRequestStopwatch();
                sw.Restart();
                NotificationKey key = toBookmark ? NotificationKey.PopToBookmarkRequest : NotificationKey.PopScreenRequest;
                center.Post(key, sender, null);
            }        
        }

        /// <summary>
        /// Plain pop; shares its repeat check with pop-to-bookmark.
        /// </summary>
        public static void PostPopScreenRequest(this NotificationCenter center, object sender, bool fastRepopOK = false) { 
            PostPopScreenRequest(center, sender, false, fastRepopOK);
        }

        /// <summary>
        /// Pop-to-bookmark. A plain pop followed quickly by this call from the same sender is
        /// dropped.
        /// </summary>
        public static void PostPopToBookmarkRequest(this NotificationCenter center, object sender, bool fastRepopOK = false) { 
            PostPopScreenRequest(center, sender, true, fastRepopOK);
        }

    }
    

}

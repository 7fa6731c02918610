/*
 * Extension helpers for screen contexts. Pause and Resume act only when the paused state differs.
 * Pop closes a modal child through its owner, or else posts a pop request to the notification
 * center. Other helpers walk the wrapper and parent chains: GetRootWrapper goes up through
 * wrappers, and the parent lookups can unwrap first. The rest handle debug logging, pushing, ad
 * placement and resizing.
 */
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Timers;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Common.Contexts
{
    public static class IScreenContextAdditions
    {
        public static void Pause(this IScreenContext context)
        {
            // The IsPaused guard keeps OnPause from running twice on an already paused context;
            // Resume mirrors this, and both accept null.
            if (context != null && !context.IsPaused())
            {
                context.OnPause();
            }
        }

        public static void Resume(this IScreenContext context)
        {
            if (context != null && context.IsPaused())
            {
                context.OnResume();
            }
        }

        public static void Disappeared(this IScreenContext context)
        {
            if (context != null)
            {
                context.OnDisappeared();
            }
        }

        public static bool EqualsRootWrapper(this IScreenContext context, IScreenContext other)
        {
            var me = context != null ? context.GetRootWrapper() : null;
            var them = other != null ? other.GetRootWrapper() : null;
            // Contexts match only when they share the same outermost wrapper; two null contexts do
            // not match.
            return me == them && me != null;
        }

        public static void Pop(this IScreenContext context, bool toBookmark = false)
        {
            // IsPopping is set before the pop, whether the pop happens through the modal owner or
            // a posted request. The context must not be null.
            context.IsPopping = true;
            if (!context.PopAsModal())
            {
                // A request is posted only when the context was not removed as a modal child.
                if (toBookmark)
                {
                    WJNotificationCenter.DefaultCenter.PostPopToBookmarkRequest(context, false);
                }
                else
                {
                    WJNotificationCenter.DefaultCenter.PostPopScreenRequest(context, false);
                }
            }
        }

        public static void PopIgnoreExceptions(this IScreenContext context, bool toBookmark = false)
        {
            try
            {
                // Every exception is swallowed, including the one from a null context.
                context.Pop(toBookmark);
            }
            catch { }
        }

        public static void DebugLog(this IScreenContext context, params int[] delays)
        {
            var e = (context as ScreenContext)?.GetCacheElementDebugPurposesOnly();
            if (e == null)
            {
                // With no delays, FirstOrDefault gives 0 and nothing is scheduled. DebugLog(3)
                // retries once after 3000 ms, passing 0 so the retry does not schedule another.
                if (delays.FirstOrDefault() > 0)
                {   	//Sometimes it takes a little while for the screen to appear, (e.g. when Undo goes to a recursive delete screen / a context is being adapted to
                    //This way we can check again in a bit.
                    var debugTimer = new Timer(() => context.DebugLog(0), 1000 * delays.FirstOrDefault());
                    CommonDebug.DebugTimers.Add(debugTimer);
                }
            }
            else
            {
                e.DebugLog(delays);
            }
        }

        //Redirect to ITreeDescriptionAdditions, reuse that code from screens too
        public static void DebugLog(this IScreenContext context, string recursionStop, params int[] delays)
        {
            var element = context.GetContentElement();
            if (element == null)
            {
                return;
            }
            element.DebugLog(recursionStop, delays);
        }

        //could make an IPushable protocol... but meh. This is really "Push one of these things to another one of these things"
        public static void Push(this IScreenContext fromContext, IScreenContext toContext, bool fastRepushOK = false)
        {
            // Only fromContext is checked; toContext goes into the request as given.
            if (CommonDebug.ReturningNullCheck(fromContext))
            {
                WJNotificationCenter.DefaultCenter.PostPushScreenRequest(fromContext, toContext, fastRepushOK);
            }
        }

        public static void SetBannerAdPosition(this IScreenContext context, BarPositionType position)
        {
            if (context.IsPaused())
            {
                //don't taking possession of the ad if we ain't visible.
                context.BannerAdPosition = BarPositionType.None;
            }
            else
            {
                context.BannerAdPosition = position;
            }
        }

        public static bool CanHaveAd(this IScreenContext context)
        {
            return context.GetAdPositioningStrategy().BarCouldExist();
        }

        /// <summary>
        /// Climbs GetWrapper links to the outermost wrapper; it returns the context itself when it
        /// has no wrapper, and null for null.
        /// </summary>
        public static IScreenContext GetRootWrapper(this IScreenContext context)
        {
            var ret = context;
            while ((ret?.GetWrapper()) != null)
            {
                ret = ret.GetWrapper();
            }
            return ret;
        }

        public static IScreenContextParent GetParent(this IScreenContext context, bool unwrapFirst)
        {
            if (unwrapFirst)
            {
                // With unwrapFirst, the outermost wrapper is asked for its parent instead of the
                // context itself.
                context = context?.GetRootWrapper();
            }
            return context?.GetParent();
        }

        public static IScreenContext GetParentScreenContext(this IScreenContext context, bool unwrapFirst = true)
        {
            return context.GetParent(unwrapFirst) as IScreenContext;
        }

        public static IScreenContext GetParentContext(this IScreenContext context, bool withNullCheck = true)
        {
            // This calls the parameterless GetParent on the context, with no unwrapping, so a
            // wrapped context yields its direct parent.
            return context.GetParent() as IScreenContext;
        }

        /// <summary>
        /// Returns the tab containing this context.. may return null if it's a root context
        /// </summary>
        public static Tab GetAncestorTab(this IScreenContext context)
        {
            // Each step unwraps before it asks for the parent; the climb stops at the first parent
            // that is not a screen, which is returned if it is a Tab and as null otherwise.
            var root = context.GetParent(true);
            while (root is IScreenContext)
            {
                root = (root as IScreenContext).GetParent(true);
            }
            return root as Tab;
        }

        public static void UnregisterNativeTree(this IScreenContext context)
        {
            var element = context?.GetWindowElement();
            var native = element?.GetNativeElement();
            if (native != null)
            {
                // Passing true unregisters the whole native tree under the window element.
                element.UnregisterNativeElement(native, true);    //Unregister whole tree
            }
        }


        public static bool CanPop(this IScreenContext context)
        {
            // Only contexts whose parent is another screen can pop; a context directly under a Tab
            // or with no parent cannot.
            return context.GetParent() is IScreenContext;
        }

        public static bool TrySaveToTable(this IScreenContext context)
        {
            // Returns true only for ISave contexts, after they have saved.
            bool ret = false;
            var save = context as ISave;
            if (save != null)
            {
                save.SaveToTable();
                ret = true;
            }
            return ret;
        }


        public static IScreenContext GetModalOwner(this IScreenContext context)
        {
            // The direct parent is looked up without unwrapping and counts as owner only if its
            // modal context is this exact context.
            var parent = context?.GetParentScreenContext(false);
            if (parent?.GetModalContext() != context)
            {
                parent = null;
            }
            return parent;
        }

        public static bool PopAsModal(this IScreenContext context)
        {
            RecursionChecker.Check(context, 10, 1000);
            bool ret = false;
            IScreenContext owner = context.GetModalOwner();
            if (owner != null)
            {
                // The owner drops its modal child, and this counts as a pop, so Pop posts no
                // request.
                owner.RemoveModalChild();
                ret = true;
            }
            return ret;
        }

        public static TAncestor FindAncestor<TAncestor>(this IScreenContext ctx) where TAncestor : IScreenContext, IGetParent<IScreenContextParent>
        {
            return ctx.FindAncestor<IScreenContext, IScreenContextParent, TAncestor>(ErrorHandling.BreakPoint);
        }

        public static void ResizeComponents(this IScreenContext ctx, SizeF fromSize, SizeF toSize, ScreenElementMetadata meta, bool force)
        {
            RectangleF fromSizeR = fromSize.ToRectangleF();
            RectangleF toSizeR = toSize.ToRectangleF();
            // Sizes become rectangles from ToRectangleF and go to the rectangle overload.
            ctx.ResizeComponents(fromSizeR, toSizeR, meta, force);
        }
    }

}

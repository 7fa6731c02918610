/*
 * A FrameLayout that counts its instances: each constructor runs Setup, which bumps two static
 * counters and records a creation number, and the finalizer lowers the live count.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Views;

using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Tabs;

using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Droid
{
    public class DebugFrameLayout : FrameLayout
    {
        private static int CreateCount;
        /// <summary>
        /// Live instances: raised in Setup, lowered only when the garbage collector finalizes one.
        /// </summary>
        private static int ExistCount = 0;
        private int Index;

        public DebugFrameLayout(Android.Content.Context context) : base(context) {
            Setup();
        }

        public DebugFrameLayout (Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) {
            Setup();
        }

        public DebugFrameLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
            Setup();
        }

        public void Setup() {
            ExistCount += 1;
            CreateCount += 1;
            // Index is 1-based creation order: the third layout built gets 3, even after earlier
            // ones are finalized.
            Index = CreateCount;
        }

        ~DebugFrameLayout() {
            ExistCount -= 1;
        }
    }

}

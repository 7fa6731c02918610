/*
 * Stacks a content container above an optional ad container in a vertical LinearLayout, the
 * content taking all height the ad leaves free. The constructor builds the content first, then the
 * ad, then registers observers so that destroy-ad and create-ad notifications rebuild or remove
 * the ad at runtime. Every ad decision re-reads WantsAd rather than caching it, so a change in the
 * screen context shows up on the next create, destroy, pause or resume. Pause and Resume only
 * forward to the ad container.
 */
using Android.Content;
using Android.Widget;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;
using Splat;
using System.Drawing;
using Zenmerio.Droid;

namespace Zenmerio.Calculator.Droid
{
    public class AdAndContentLayout : LinearLayout
    {


        public AdAndContentLayout(Context context, IScreenContext screenContext)
            : base(context)
        {
            this.Orientation = Android.Widget.Orientation.Vertical;
            // ScreenContext must be assigned before CreateAdWrapper runs, because WantsAd reads
            // it; content is added before the ad so it becomes the first, top child.
            this.ScreenContext = screenContext;
            CreateContentView();
            CreateAdWrapper();
            SetupNotifications();
        }

        public IScreenContext ScreenContext { get; set; }


        // STATE

        public AdContainerLayout AdContainer { get; set; }

        /// <summary>
        /// Computed on each read: the screen context's answer, forced to No on API levels below
        /// JellyBeanMr2, and appended to the debug string every time it is read.
        /// </summary>
        public FuzzyBool WantsAd
        {
            get
            {
                var screenContext = this.ScreenContext;
                FuzzyBool wantsAd = screenContext.WantsAd();
                var buildSdkInt = Android.OS.Build.VERSION.SdkInt;
                if ((int)buildSdkInt < (int)Android.OS.BuildVersionCodes.JellyBeanMr2) {
                    wantsAd = FuzzyBool.No;
                }
                string debugString = screenContext.NameForObject() + " wantsAd=" + wantsAd + "\n";
                CommonDebug.AppendToDebugString(debugString);
                return wantsAd;
            }
        }



        /// <summary>
        /// Null once RemoveContentView has cleared the content container.
        /// </summary>
        public INativeElement NativeElement
        {
            get
            {
                INativeElement nativeView = null;
                var contentView = ContentView;
                if (contentView != null) {
                    nativeView = contentView.NativeView;
                }
                return nativeView;
            }
        }

        public ElementContainerLayout ContentView { get { return _ContentView; } }
        private ElementContainerLayout _ContentView;

        /// <summary>
        /// Call only while ContentView exists; after RemoveContentView the field is null and this
        /// dereferences it.
        /// </summary>
        public Android.Views.View ContentViewContent
        {
            get
            {
                var contentView = this.ContentView;
                var retVal = contentView.View;
                return retVal;
            }
        }

        /// <summary>
        /// A later CreateContentView appends a new container at the end, so if an ad is present the
        /// new content ends up below it.
        /// </summary>
        public void RemoveContentView()
        {
            var contentView = ContentView;
            RemoveView(contentView);
            this._ContentView = null;
        }

        public void CreateContentView()
        {
            var context = this.Context;
            var contentView = new ElementContainerLayout(context);
            _ContentView = contentView;
            // -1 is MatchParent in both directions; with weight 1 the content fills the height
            // left after the ad's wrap-content height.
            var lp = new Android.Widget.LinearLayout.LayoutParams(-1, -1);
            lp.Weight = 1;
            contentView.LayoutParameters = lp;
            AddView(contentView);
        }

        public void DestroyAd()
        {
            var wantsAd = this.WantsAd;
            // Teardown happens only when WantsAd reports No at the moment of the request.
            if (wantsAd.IsNo())
            {
                var adContainer = AdContainer;
                if (adContainer != null) {
                    adContainer.Pause();
                    adContainer.DestroyAd();
                    var view = (Android.Views.View)adContainer;
                    var parent = view.Parent;
                    // The ad view is removed only while this layout is still its parent.
                    if (parent == this) {
                        RemoveView(adContainer);
                    }
                    // Clearing the reference makes PauseAd skip the ad and lets a later
                    // CreateAdWrapper build a fresh one.
                    AdContainer = null;
                }
            }
        }

        public void CreateAdWrapper()
        {
            // Deal with state...
            var wantsAd = this.WantsAd;
            // Each call that sees Yes builds and appends a new container and replaces the
            // AdContainer reference.
            if (wantsAd.IsYes())
            {
                var context = this.Context;
                var adContainer = new AdContainerLayout(context);
                adContainer.CreateAd();
                adContainer.CreatePlainBackground();
                AdContainer = adContainer;
                // -1 is MatchParent for the width and -2 is WrapContent for the height.
                var lp = new Android.Widget.LinearLayout.LayoutParams(-1, -2);
                var screenContext = this.ScreenContext;
                var coefficient = screenContext.GetAdTopMarginCoefficient();
                // The margin scales with ScreenInch and is truncated to whole pixels, e.g. 160 ×
                // 0.05 gives 8.
                lp.TopMargin = (int)(MainScreen.ScreenInch * coefficient);
                adContainer.LayoutParameters = lp;
                AddView(adContainer);
            }
        }

        public void GrabBackgroundColorFromElement(IElement element)
        {
            System.Drawing.Color backgroundColor = element.GetFirstNontransparentBackgroundColor();
            var nativeBackgroundColor = backgroundColor.ToNative();
            this.SetBackgroundColor(nativeBackgroundColor);
        }

        // Notifications

        public void SetupNotifications()
        {
            // Both observers are keyed on this layout and ignore the notification payload.
            var center = NotificationCenter.DefaultCenter;
            center.AddObserver(this, Zenmerio.Calculator.Core.Notifications.NotificationKeys.DestroyAdRequested, _ => {
                this.DestroyAd();
            });
            center.AddObserver(this, Zenmerio.Calculator.Core.Notifications.NotificationKeys.CreateAdRequested, _ => {
                this.CreateAdWrapper();
            });
        }

        // Pausing and resuming

        public void PauseAd()
        {
            // The ad is paused only when WantsAd is currently Yes and a container exists.
            var wantsAd = WantsAd;
            if (wantsAd.IsYes()) {
                var adContainer = AdContainer;
                if (adContainer != null) {
                    adContainer.Pause();
                }
            }
        }

        public void Pause()
        {
            PauseAd();
        }

        public void ResumeAd()
        {
            var wantsAd = WantsAd;
            if (wantsAd.IsYes()) {
                var adContainer = AdContainer;
                adContainer.Resume();
            }
        }

        public void Resume()
        {
            ResumeAd();
        }

    }
}

/*
 * Stacks a screen's content above an optional ad in a vertical LinearLayout. The constructor
 * stores the screen context before building either child, because creating the ad wrapper reads
 * WantsAd, which asks that context. The content container has weight 1, so it fills whatever
 * height the wrap-content ad leaves. RemoveAds and RestoreAds notifications call DestroyAd and
 * CreateAdWrapper. Both of these re-read WantsAd, so they change nothing unless the context's
 * current answer matches. Pause and Resume forward to the ad container only when an ad is wanted.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging; using UnhandledException=System.Exception;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;
using Color = Android.Graphics.Color;
using Zenmerio.Common.Graphics.Native;
using Splat;

namespace Zenmerio.Calculator.Droid
{
    public class AndroidAdAndContentLayout : LinearLayout
    {
        public AndroidAdAndContentLayout(Context context, IScreenContext screenContext) : base(context)
        {
            BecomeFocusable();
            Orientation = global::Android.Widget.Orientation.Vertical;
            ScreenContext = screenContext;
            // The content view is added before the ad wrapper, so in this vertical stack it sits
            // on top and the ad sits below it.
            CreateContentView();
            CreateAdWrapper();
            SetupNotifications();
        }
        
        public IScreenContext ScreenContext
        {
            get; set;
        }
        public AdContainerLayout AdContainer
        {
            get;
            set;
        }

        /// <summary>
        /// Starts from the context's answer and forces False on devices below Jelly Bean MR2 (API
        /// 18), whatever the context says. Each read also appends a line to the debug string, so
        /// every call logs once.
        /// </summary>
        public FuzzyBool WantsAd
        {
            get
            {
                var ctx = ScreenContext;
                FuzzyBool retval = ctx.WantsAd();
                const BuildVersionCodes minBuildVersion = BuildVersionCodes.JellyBeanMr2;
                if ((int) Build.VERSION.SdkInt < (int) minBuildVersion)
                {
                    retval = FuzzyBool.False;
                }
                
                string s = ctx.NameForObject() + " wantsAd=" + retval.ToString() + "\n";
                s.AppendToDebugString();
                return retval;
            }
        }
        /// <summary>
        /// Null once RemoveContentView has run, until CreateContentView runs again.
        /// </summary>
        public INativeElement NativeElement
        {
            get
            {
                INativeElement retval = null;
                AndroidElementContainerLayout contentView = ContentView;
                if (contentView != null)
                {
                    retval = contentView.NativeView;
                }
                return retval;
            }
        }

        private AndroidElementContainerLayout _ContentView;

        public AndroidElementContainerLayout ContentView
        {
            get
            {
                return _ContentView;
            }
        }

        public View ContentViewContent
        {
            get
            {
                AndroidElementContainerLayout v = ContentView;
                View retval = v.View;
                return retval;
            }
        }
        
        /// <summary>
        /// Clearing the field after removing the view makes ContentView and NativeElement return
        /// null.
        /// </summary>
        public void RemoveContentView()
        {
            View v = ContentView;
            this.RemoveView(v);
            _ContentView = null;
        }

        

        public void CreateContentView()
        {
            Context context = this.Context;

            var s = new AndroidElementContainerLayout(context);
            _ContentView = s;
            // Weight 1 lets the container take the height left over after the ad. AddView appends,
            // so a container recreated while an ad wrapper exists ends up below the ad.
            var paramz = new LayoutParams(LayoutParams.MatchParent,LayoutParams.MatchParent);
            paramz.Weight = 1;
            s.LayoutParameters = paramz;

            this.AddView(s);
        }

        /// <summary>
        /// Acts only when WantsAd is false. The ad is paused before it is destroyed, and it is
        /// removed from this layout only if this layout is still its parent. The reference is then
        /// dropped.
        /// </summary>
        public void DestroyAd()
        {
            FuzzyBool wantsAd = WantsAd;
            if (wantsAd.IsFalse())
            {
                AdContainerLayout thisAdContainer = AdContainer;
                if (thisAdContainer != null)
                {
                    thisAdContainer.Pause();
                    thisAdContainer.DestroyAd();
                    ViewGroup g = thisAdContainer;

                    IViewParent pvg = g.Parent;

                    if (pvg == this)
                    {
                        this.RemoveView(thisAdContainer);
                    }
                    AdContainer = null;
                }
            }
        }

        public void CreateAdWrapper()
        {
            FuzzyBool wantsAd = WantsAd;
            if (wantsAd.IsTrue())
            {
                Context context = this.Context;
                var adContainer = new AdContainerLayout(context);
                adContainer.CreateAd();
                adContainer.CreatePlainBackground();
                AdContainer = adContainer;
                var paramz = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                IScreenContext ctx = ScreenContext;
                float top = ctx.GetAdTopMarginCoefficient();
                // The top margin is the main screen's ScreenInch scaled by the context's
                // coefficient and truncated to int; for example, 320 times 0.05 gives 16.
                paramz.TopMargin = (int)(Zenmerio.Common.Screen.MainScreen.ScreenInch * top);
                adContainer.LayoutParameters = paramz;
                this.AddView(adContainer);
            }
        }

        public void GrabBackgroundColorFromElement(IElement element)
        {
            System.Drawing.Color b = element.GetFirstNontransparentBackgroundColor();
            global::Android.Graphics.Color c = b.ToNative();
            SetBackgroundColor(c);
        }

        public void SetupNotifications()
        {
            var nc = NotificationCenter.DefaultCenter;

            // The notification payload is ignored; DestroyAd re-reads WantsAd to decide whether to
            // act.
            nc.AddObserver(this, NotificationKey.RemoveAds,
                _ =>
                {
                    DestroyAd();
                }
                );

            nc.AddObserver(this, NotificationKey.RestoreAds,
               _ =>
               {
                   CreateAdWrapper();
               }
               );
        }
        public void BecomeFocusable()
        {
            Focusable = true;
            FocusableInTouchMode = true;
            Clickable = true;
        }
        /// <summary>
        /// Skipped when no ad is wanted or none has been created.
        /// </summary>
        public void PauseAd()
        {
            bool wantsAd = WantsAd.IsTrue();
            if (wantsAd)
            {
                AdContainerLayout theAdContainer = AdContainer;
                if (theAdContainer != null)
                {
                    theAdContainer.Pause();
                }
            }
        }
        public void Pause()
        {
            PauseAd();
        }
        public void ResumeAd()
        {
            bool wantsAd = WantsAd.IsTrue();
            if (wantsAd)
            {
                AdContainerLayout theAdContainer = AdContainer;
                theAdContainer.Resume();
            }
        }
        public void Resume()
        {
            ResumeAd();
        }
    }
}

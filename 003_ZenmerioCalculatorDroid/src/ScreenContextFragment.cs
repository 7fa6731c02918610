/*
 * Hosts one screen context as an Android fragment: it builds the view hierarchy, forwards
 * lifecycle events to the context and drives slide transitions. OnCreateView puts an
 * ad-and-content layout into a full-size frame. The element tree is built from the context's
 * window element only at the first global layout, when the content container has a size. Pause and
 * resume are forwarded to the context and the ad layout, and state is saved on every pause. Exit
 * animations tell the context it has disappeared when they end. GetContext is the single source of
 * the context, and subclasses may override it.
 */
using System.Drawing;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Internet;
using Zenmerio.Common.Maths;
using Splat;

namespace Zenmerio.Calculator.Droid
{
    public class ScreenContextFragment : Fragment,
        ViewTreeObserver.IOnGlobalLayoutListener,
        IBookmark,
        IAd,
        IGetElement,
        ISaveLoad
    {
        private const bool _LifecycleLogging = false;

        /// <summary>
        /// Stores the context this fragment presents. The parameterless constructor leaves
        /// CacheContext null, so GetContext returns null there unless a subclass overrides it or
        /// the property is set.
        /// </summary>
        public ScreenContextFragment(IScreenContext context)
        {
            CacheContext = context;
        }

        public ScreenContextFragment()
        {
        }

        public virtual IScreenContext GetContext()
        {
            return CacheContext;
        }

        public float GetAdTopMarginCoefficient()
        {
            return GetContext().GetAdTopMarginCoefficient();
        }

        public IScreenContext CacheContext { get; set; }

        public virtual IElement GetElement()
        {
            var context = GetContext();
            var root = GetWindowElement(context);

            return root;
        }

        /// <summary>
        /// The main screen's width in pixels, which is the distance each slide animation travels.
        /// </summary>
        public float ScreenWidth
        {
            get
            {
                var pixelSize = Screen.MainScreen.PixelSize;

                return pixelSize.Width;
            }
        }

        /// <summary>
        /// Length of every slide transition in milliseconds.
        /// </summary>
        public int TransitDuration
        {
            get
            {
                return 500;
            }
        }

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
        }

        private void OnContextHidden()
        {
            var context = GetContext();

            context.OnDisappeared();
        }

        /// <summary>
        /// Animates X from the full screen width down to 0 over TransitDuration, so the fragment
        /// slides in from the right edge.
        /// </summary>
        public Android.Animation.Animator EnterFromLeftAnimator
        {
            get
            {
                var width = Screen.MainScreen.PixelSize.Width;

                var valueAnimator = ObjectAnimator.OfFloat
                    (
                        this,
                        "X",
                        width,
                        0
                    )
                    .SetDuration(TransitDuration);

                return valueAnimator;
            }
        }

        /// <summary>
        /// Slides X from 0 to minus the screen width, moving off to the left; when the animation
        /// ends, the context is told it has disappeared.
        /// </summary>
        public Android.Animation.Animator ExitToRightAnimator
        {
            get
            {
                var width = Screen.MainScreen.PixelSize.Width;

                var valueAnimator = ObjectAnimator.OfFloat
                    (
                        this,
                        "X",
                        0,
                        -width
                    )
                    .SetDuration(TransitDuration);

                valueAnimator.AddListener
                    (
                        new AnimatorEndListenerAdapter
                            (
                                () =>
                                {
                                    OnContextHidden();
                                }
                            )
                    );

                return valueAnimator;
            }
        }

        /// <summary>
        /// Starts at minus the screen width and slides to 0, entering from the left.
        /// </summary>
        public Android.Animation.Animator EnterFromRightAnimator
        {
            get
            {
                var width = ScreenWidth;

                var valueAnimator = ObjectAnimator.OfFloat
                    (
                        this,
                        "X",
                        -width,
                        0
                    )
                    .SetDuration(TransitDuration);

                return valueAnimator;
            }
        }

        /// <summary>
        /// Moves X from 0 to the screen width, off the right edge, and notifies the context when it
        /// ends, as the other exit animator does.
        /// </summary>
        public Android.Animation.Animator ExitToLeftAnimator
        {
            get
            {
                var width = ScreenWidth;

                var valueAnimator = ObjectAnimator.OfFloat
                    (
                        this,
                        "X",
                        0,
                        width
                    )
                    .SetDuration(TransitDuration);

                valueAnimator.AddListener
                    (
                        new AnimatorEndListenerAdapter
                            (
                                () =>
                                {
                                    OnContextHidden();
                                }
                            )
                    );

                return valueAnimator;
            }
        }

        /// <summary>
        /// Debug text that lists the fragment's lifecycle flags as label and value pairs.
        /// </summary>
        public string StateString
        {
            get
            {
                return CommonDebug.CombineDebugString
                    (
                        "Added:", IsAdded,
                        "Detached", IsDetached,
                        "Hidden:", IsHidden,
                        "InLayout", IsInLayout,
                        "Removing", IsRemoving,
                        "Resumed", IsResumed,
                        "Visible", IsVisible
                        );
            }
        }

        /// <summary>
        /// Open transitions pair EnterFromLeftAnimator for the incoming fragment with
        /// ExitToRightAnimator for the outgoing one; close transitions use the opposite pair.
        /// </summary>
        public override Animator OnCreateAnimator(FragmentTransit transit, bool enter, int nextAnim)
        {
            switch (transit)
            {
                case FragmentTransit.FragmentOpen:
                    if (enter)
                    {
                        return EnterFromLeftAnimator;
                    }

                    return ExitToRightAnimator;
                case FragmentTransit.FragmentClose:
                    if (enter)
                    {
                        return EnterFromRightAnimator;
                    }

                    return ExitToLeftAnimator;
            }

            // Other transits fall back to the base animator. With no animation there is no end
            // listener, so a fragment that is no longer added is marked hidden right away.
            var animator = base.OnCreateAnimator(transit, enter, nextAnim);

            if (animator == null)
            {
                if (!IsAdded)
                {
                    OnContextHidden();
                }
            }

            return animator;
        }

        public AdAndContentLayout AdAndContentLayout { get; set; }

        public virtual bool IsBookmark()
        {
            var context = GetContext();
            var isBookmark = context.IsBookmark();

            return isBookmark;
        }

        /// <summary>
        /// Dropping the layout after the view is destroyed makes ContentView return null and
        /// OnGlobalLayout do nothing until a new view is created.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();

            AdAndContentLayout = null;
        }

        public ElementContainerLayout ContentView
        {
            get
            {
                if (AdAndContentLayout == null)
                {
                    return null;
                }

                return AdAndContentLayout.ContentView;
            }
        }

        public virtual FuzzyBool WantsAd()
        {
            var context = GetContext();
            var wantsAd = context.WantsAd();

            return wantsAd;
        }

        public AdAndContentLayout AddAdContainer(FrameLayout layout)
        {
            var context = Activity;
            var contextFragmentContext = GetContext();

            var adAndContentLayout = new AdAndContentLayout(context, contextFragmentContext);
            // -1, -1 is MATCH_PARENT in both directions, so the ad and content layout fills the
            // frame.
            adAndContentLayout.LayoutParameters = new FrameLayout.LayoutParams(-1, -1);
            AdAndContentLayout = adAndContentLayout;

            layout.AddView(adAndContentLayout);

            return adAndContentLayout;
        }

        /// <summary>
        /// Clears whatever the container already holds, then returns a fresh frame. The element
        /// tree is not built here; the listener registered on the content view triggers
        /// OnGlobalLayout once the view has been laid out with a real size.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var fragmentIsDetached = IsDetached;

            container.RemoveAllViews();

            var layout = new FrameLayout(Activity);
            layout.LayoutParameters = new LinearLayout.LayoutParams(-1, -1);

            var adAndLayout = AddAdContainer(layout);
            var contentView = adAndLayout.ContentView;

            contentView.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            return layout;
        }

        /// <summary>
        /// Lays the window element out at the container's current pixel size; it is called from
        /// OnGlobalLayout, after the container has been measured.
        /// </summary>
        protected virtual View CreateContentView(ElementContainerLayout layout)
        {
            var width = layout.Width;
            var height = layout.Height;

            var root = GetElement();

            NativeTreeWalker.ElementWillLayout(root);

            var size = new SizeF(width, height);
            var contentView = layout.CreateContentView(root, size);

            return contentView;
        }

        /// <summary>
        /// Reads through AdAndContentLayout without a null check, so it is only usable between
        /// OnCreateView and OnDestroyView.
        /// </summary>
        public View ElementLayout
        {
            get { return AdAndContentLayout.ContentViewContent; }
        }

        public virtual void OnGlobalLayout()
        {
            if (AdAndContentLayout != null)
            {
                var layout = AdAndContentLayout.ContentView;

                // Removing the listener before building means the content tree is created once per
                // OnCreateView rather than on every later layout pass.
                layout.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

                var contentView = CreateContentView(layout);

                var root = GetElement();

                // Gives the surrounding layout the root element's background colour.
                AdAndContentLayout.GrabBackgroundColorFromElement(root);

                var nativeRoot = layout.NativeView;

                NativeTreeWalker.DidCreateTree(nativeRoot);
            }
        }

        private void PauseContext()
        {
            var context = GetContext();
            context.OnPause();
        }

        private void ResumeContext()
        {
            var context = GetContext();
            context.OnResume();
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Keeps this instance, including its cached context, across configuration changes.
            RetainInstance = true;
        }

        /// <summary>
        /// Exposes the base OnPause so subclasses can finish pausing the fragment without running
        /// this class's context pause and save.
        /// </summary>
        public void CallFragmentOnPause()
        {
            base.OnPause();
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        public override void OnPause()
        {
            // Order: the context pauses, then the ad layout, then the context's state is saved,
            // and finally the base fragment pauses.
            PauseContext();

            if (AdAndContentLayout != null)
            {
                AdAndContentLayout.Pause();
            }

            SaveToTable();

            CallFragmentOnPause();
        }

        private IElement GetWindowElement(IScreenContext context)
        {
            var metadata = AppEnvironment.DefaultScreenElementMetadata;

            return context.GetWindowElement(metadata);
        }


        protected virtual void CallFragmentOnResume()
        {
            base.OnResume();
        }

        public override void OnDetach()
        {
            base.OnDetach();
        }

        public override void OnHiddenChanged(bool hidden)
        {
            base.OnHiddenChanged(hidden);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        public override void OnResume()
        {
            // Blocks until the activity's initial load task finishes, then clears it so only the
            // first resume after start-up waits.
            var previousTask = MainTabActivity.InitialLoadTask;

            if (previousTask != null)
            {
                previousTask.Wait();

                MainTabActivity.InitialLoadTask = null;
            }

            if (AdAndContentLayout != null)
            {
                AdAndContentLayout.Resume();
            }

            // The ad layout resumes before the context, the reverse of the pause order.
            ResumeContext();

            CallFragmentOnResume();
        }

        /// <summary>
        /// Saves only contexts that implement ISave; others are skipped silently.
        /// </summary>
        public void SaveToTable()
        {
            var context = GetContext();
            if (context is ISave)
            {
                ((ISave) context).SaveToTable();
            }
        }

        /// <summary>
        /// Like SaveToTable, acts only on contexts that implement ILoad.
        /// </summary>
        public void LoadFromDB()
        {
            var context = GetContext();
            if (context is ILoad)
            {
                ((ILoad) context).LoadFromDB();
            }
        }
    }
}

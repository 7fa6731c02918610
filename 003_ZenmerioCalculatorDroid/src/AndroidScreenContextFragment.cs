/*
 * Hosts one screen context inside an Android Fragment. OnCreateView builds a FrameLayout holding
 * an ad-and-content layout, then waits for the content view's first global layout, when its size
 * is known, to build the element's view. Lifecycle calls are passed on to the context. On pause,
 * the context pauses and saves before the ad layout and the base fragment. On resume, any pending
 * initial load is awaited first. Open and close transitions animate the X property horizontally,
 * and exit animations tell the context it disappeared when they end.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Android.Animation;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Splat;
using System.Drawing;
using System.Diagnostics;
using Android.Text;
using Android.Text.Style;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Notifications;
using System.Threading.Tasks;

namespace Zenmerio.Calculator.Droid
{
    public class AndroidScreenContextFragment : Fragment, ViewTreeObserver.IOnGlobalLayoutListener, IBookmark, IAd, IGetElement, ISaveLoad
    {
        private const bool _LifecycleLogging = false;

        /// <summary>
        /// The parameterless constructor leaves CacheContext null, so the context must be set
        /// before any method that reaches it runs.
        /// </summary>
        public AndroidScreenContextFragment(IScreenContext context) {
            CacheContext = context;
        }

        public AndroidScreenContextFragment() {}

        public virtual IScreenContext GetContext() { 
            var context = CacheContext;
            return context;
        }

        public float GetAdTopMarginCoefficient() {
            var context = GetContext();
            var answer = context.GetAdTopMarginCoefficient();
            return answer;
        }

        public IScreenContext CacheContext { get; set; }

        /// <summary>
        /// Asks the context for its window element using the app's default screen-element metadata,
        /// and casts the result to IElement.
        /// </summary>
        public virtual IElement GetElement()
        {
            var context = GetContext();
            var element = (IElement)GetWindowElement(context);
            return element;
        }

        public float ScreenWidth {
            get { return Screen.MainScreen.PixelSize.Width; }
        }

        public int TransitDuration
        {
            // Duration in milliseconds for all four slide animators.
            get { return 500; }
        }

        public override void OnAttach(Activity activity) {
            base.OnAttach(activity);
        }

        private void OnContextHidden() {
            var context = GetContext();
            context.OnDisappeared();
        }

        /// <summary>
        /// Animates this object's X property from one screen width to 0; on a 1080-pixel-wide
        /// screen that is 1080 to 0.
        /// </summary>
        public Animator EnterFromLeftAnimator
        {
            get
            {
                var screenWidth = Screen.MainScreen.PixelSize.Width;
                var animator = ObjectAnimator.OfFloat(this, "X", screenWidth, 0)
                    .SetDuration(TransitDuration);
                return animator;
            }
        }

        /// <summary>
        /// Animates X from 0 to minus the screen width. When the animation ends, OnContextHidden
        /// tells the context it disappeared.
        /// </summary>
        public Animator ExitToRightAnimator
        {
            get
            {
                var screenWidth = Screen.MainScreen.PixelSize.Width;
                var animator = ObjectAnimator.OfFloat(this, "X", 0, -screenWidth)
                    .SetDuration(TransitDuration);
                animator.AddListener(new AnimatorEndListenerAdapter(() => OnContextHidden()));
                return animator;
            }
        }

        /// <summary>
        /// Animates X from minus the screen width to 0, the opposite direction from
        /// EnterFromLeftAnimator.
        /// </summary>
        public Animator EnterFromRightAnimator
        {
            get
            {
                var screenWidth = ScreenWidth;
                var animator = ObjectAnimator.OfFloat(this, "X", -screenWidth, 0)
                    .SetDuration(TransitDuration);
                return animator;

            }
        }

        /// <summary>
        /// Combines the fragment's state flags into one debug string.
        /// </summary>
        public string StateString
        {
            get
            {
                return CommonDebug.CombineDebugString(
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
        /// Animates X from 0 to the screen width, then notifies the context the same way
        /// ExitToRightAnimator does.
        /// </summary>
        public Animator ExitToLeftAnimator
        {
            get
            {
                var screenWidth = ScreenWidth;
                var animator = ObjectAnimator.OfFloat(
                    this,
                    "X",
                        0,
                        screenWidth
                    )
                    .SetDuration(TransitDuration);
                animator.AddListener(new AnimatorEndListenerAdapter(() => OnContextHidden()));
                return animator;
            }
        }

        /// <summary>
        /// Open transitions use EnterFromLeftAnimator and ExitToRightAnimator; close transitions
        /// use the other pair. Any other transit uses the base animator. If there is none and the
        /// fragment isn't added, OnContextHidden runs at once, because no animation end would
        /// report it.
        /// </summary>
        public override Animator OnCreateAnimator(FragmentTransit transit, bool enter, int nextAnim) {
            switch (transit) {
                case (FragmentTransit.FragmentOpen):
                    return enter ? EnterFromLeftAnimator : ExitToRightAnimator;
                case (FragmentTransit.FragmentClose):
                    return enter ? EnterFromRightAnimator : ExitToLeftAnimator;
                default:
                    var animator = base.OnCreateAnimator(transit, enter, nextAnim);
                    if (animator == null && !IsAdded) {
                        OnContextHidden();
                    }

                    return animator;
            }
        }

        public AndroidAdAndContentLayout AdAndContentLayout { get; set; }

        public virtual bool IsBookmark() {
            var context = GetContext();
            var answer = context.IsBookmark();
            return answer;
        }

        /// <summary>
        /// Drops the layout reference along with the view. ContentView then returns null, and
        /// OnGlobalLayout, OnPause and OnResume skip the layout until OnCreateView runs again.
        /// </summary>
        public override void OnDestroyView() {
            base.OnDestroyView();
            AdAndContentLayout = null;
        }

        public AndroidElementContainerLayout ContentView {
            get {
                var adAndContentLayout = AdAndContentLayout;
                var answer = (adAndContentLayout == null) ? null : adAndContentLayout.ContentView;
                return answer;
            }
        }

        public virtual FuzzyBool WantsAd() {
            var answer = GetContext().WantsAd();
            return answer;
        }

        /// <summary>
        /// Creates an ad-and-content layout that fills the given frame, and stores it in
        /// AdAndContentLayout before adding it to the frame.
        /// </summary>
        public AndroidAdAndContentLayout AddAdContainer(FrameLayout layout) {
            var context = Activity as Android.Content.Context;
            var screenContext = GetContext();
            var adAndContentLayout = new AndroidAdAndContentLayout(context, screenContext);
            adAndContentLayout.LayoutParameters = new FrameLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent
            );
            AdAndContentLayout = adAndContentLayout;
            layout.AddView(adAndContentLayout);

            return adAndContentLayout;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var isDetached = this.IsDetached;
            // Clears the container first so views from an earlier creation don't stay in it.
            container.RemoveAllViews();

            var layout = new FrameLayout(Activity) {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
                    ViewGroup.LayoutParams.MatchParent)
            };

            var adAndContentLayout = AddAdContainer(layout);
            var contentView = adAndContentLayout.ContentView;
            // The content view has no size yet. The element view is built later in OnGlobalLayout,
            // once layout has given it a width and height.
            contentView.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            return layout;
        }

        /// <summary>
        /// Reads the container's laid-out width and height, so it must run after layout; before
        /// layout both are 0.
        /// </summary>
        protected virtual View CreateContentView(AndroidElementContainerLayout droidLayout) {
            var width = droidLayout.Width;
            var height = droidLayout.Height;
            CommonDebug.RecordOperation("Creating content", width, height);
            var element = GetElement();
            var size = new SizeF(width, height);
            var view = droidLayout.CreateContentView(element, size);
            return view;
        }

        public View ElementLayout {
            get {
                var adAndContentLayout = AdAndContentLayout;
                var view = AdAndContentLayout.ContentViewContent;
                return view;
            }
        }
        /// <summary>
        /// Removes itself as a listener first, so the content is built once per view creation and
        /// not on every layout pass. Does nothing if OnDestroyView has already dropped the layout.
        /// </summary>
        public virtual void OnGlobalLayout() {
            var adAndContentLayout = AdAndContentLayout;
            if (adAndContentLayout != null) {
                var contentView = adAndContentLayout.ContentView;
                contentView.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
                CreateContentView(contentView);
                var element = GetElement();
                // The ad layout takes its background color from the element.
                adAndContentLayout.GrabBackgroundColorFromElement(element);
                var element1 = contentView.NativeView;
            }
        }

        /// <summary>
        /// The context is saved to the database on every pause, after its own OnPause.
        /// </summary>
        private void PauseContext() {
            var context = GetContext();
            context.OnPause();
            SaveToDB();
        }

        private void ResumeContext() {
            var context = GetContext();
            context.OnResume();
        }

        public override void OnActivityCreated(Bundle savedInstanceState) {
            base.OnActivityCreated(savedInstanceState);
            // Keeps this fragment instance when the activity is re-created, so CacheContext
            // survives configuration changes.
            RetainInstance = true;
        }

        public void CallFragmentOnPause() {
            base.OnPause();
        }

        public override void OnStop() {
            base.OnStop();
        }

        /// <summary>
        /// Order: context pause and save, then the ad layout, then the base fragment's OnPause.
        /// </summary>
        public override void OnPause() {
            PauseContext();
            var adAndContentLayout = AdAndContentLayout;
            if (adAndContentLayout != null) {
                adAndContentLayout.Pause();
            }
            CallFragmentOnPause();
        }

        private IElement GetWindowElement(IScreenContext context) {
            var metadata = AppEnvironment.DefaultScreenElementMetadata;
            var element = context.GetWindowElement(metadata);
            return element;
        }

        protected virtual void CallFragmentOnResume() {
            base.OnResume();
        }

        public override void OnDetach() {
            base.OnDetach();
        }

        public override void OnHiddenChanged(bool hidden) {
            base.OnHiddenChanged(hidden);
        }

        public override void OnDestroy() {
            base.OnDestroy();
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) {
            base.OnConfigurationChanged(newConfig);
        }

        public override void OnResume() {
            // If the app's initial load task is still set, this waits for it on the calling thread
            // before anything resumes. The task is then cleared so later resumes don't wait again.
            // A value that isn't a Task is ignored.
            var taskAsObject = CalculatorFamilyAppType.InitialLoadTask;
            var task = taskAsObject as Task;
            if (task != null) {
                task.Wait();
                CalculatorFamilyAppType.InitialLoadTask = null;
            }

            // The ad layout resumes before the context, while on pause the context goes first. The
            // base fragment is last in both.
            var adAndContentLayout = AdAndContentLayout;
            if (adAndContentLayout != null) {
                adAndContentLayout.Resume();
            }

            ResumeContext();
            CallFragmentOnResume();
        }

        #region ISave / ILoad

        /// <summary>
        /// Saves only when the context implements ISave; otherwise nothing happens.
        /// </summary>
        public void SaveToDB() {
            var context = GetContext();
            if (context is ISave) {
                ((ISave)context).SaveToDB();
            }
        }

        /// <summary>
        /// Loads only when the context implements ILoad; otherwise nothing happens.
        /// </summary>
        public void LoadFromDB() {
            var context = GetContext();
            if (context is ILoad) {
                ((ILoad)context).LoadFromDB();
            }

        }

        #endregion
    }
}

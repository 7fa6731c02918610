/*
 * Hosts a model's scroll content in a native HorizontalScrollView whose only direct child is an
 * AndroidElementContainerLayout. The constructor adds the container and tries to build the
 * content. If the content element has no positive arranged size yet, ModelWasArranged is left as
 * the ScrollElement's PostArrangeAction and repeats the build later. Scroll suggestions from the
 * ScrollElement are consumed on a posted pass and applied along the x axis only.
 * HorizontalScrollViewUnprotectMethod, the horizontal layer of the two-axis scroller, adds one
 * member that makes the protected scroll-delta computation callable from outside.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics.ListView;
using ALayout = Android.Widget.FrameLayout;
using System.Drawing;
using Splat;

namespace Zenmerio.Calculator.Droid
{
	public class AndroidHorizontalScrollView : Android.Widget.HorizontalScrollView, INativeScrollElement, IScrollableNativeElement
	{
		/// <summary>
		/// Private: instances come from GetOrCreate, which also adds the view to its parent.
		/// </summary>
		private AndroidHorizontalScrollView (Context context, ScrollElement element) : base (context)
		{
			this.ScrollElement = element;
			this.HorizontalScrollBarEnabled = false;
			this.CreateOrUpdateContent ();
		}

		public ScrollElement ScrollElement { get; set; }
		public AndroidElementContainerLayout ContentContainerLayout { get; set; }

		public INativeElement GetNativeElementChild()
		{
			return this.ContentContainerLayout.NativeView;
		}

		/// <summary>
		/// Returning false leaves touches to the child views instead of letting this scroller start
		/// a drag from them.
		/// </summary>
		public override bool OnInterceptTouchEvent (MotionEvent ev)
		{
			bool result;

			if (this.TouchDelegate != null) {
				// In this case the HorizontalScrollView enables elastic scrolling when not necessary
				// (the elements fit).
				result = false;
			} else {
				result = base.OnInterceptTouchEvent (ev);
			}

			return result;
		}

		public static AndroidHorizontalScrollView GetOrCreate(ViewGroup parent, ScrollElement model)
		{
			var result = new AndroidHorizontalScrollView(parent.Context, model);

			parent.AddView (result);

			return result;
		}

		public void UpdateContentSizeFromModel ()
		{
			this.ContentContainerLayout.View.UpdateLayoutParamsFromModel ();

			this.ContentContainerLayout.RequestLayout ();
		}

		/// <summary>
		/// Builds the content view at most once. A missing size defers the build through
		/// PostArrangeAction when canDelay is set, and throws NotSupportedException otherwise.
		/// ContentContainerLayout must exist first, since it is dereferenced directly.
		/// </summary>
		public void CreateContent (Boolean canDelay)
		{
			var contentContainerLayout = this.ContentContainerLayout;

			var nativeContent = contentContainerLayout.View;

			if (nativeContent == null) {

				var scroll = this.ScrollElement;

				var model = scroll.GetContentElement();

				var modelSize = model.Arranged.Size;

				if (modelSize.Width > 0 && modelSize.Height > 0) {

					contentContainerLayout.CreateContentView(model, modelSize);
				} else {
					if (canDelay) {
						scroll.PostArrangeAction = ModelWasArranged;
					}
					else {
						throw new NotSupportedException ();
					}
				}

			}
		}

		/// <summary>
		/// Only the first call creates the container. It is added directly to this view, which as a
		/// HorizontalScrollView accepts a single child.
		/// </summary>
		public void AddElementContainerLayout()
		{
			var contentContainerLayout = this.ContentContainerLayout;

			if (contentContainerLayout == null) {
				var context = this.Context;

				contentContainerLayout = new AndroidElementContainerLayout (context);

				var lp = new FrameLayout.LayoutParams (global::Android.Views.ViewGroup.LayoutParams.WrapContent, global::Android.Views.ViewGroup.LayoutParams.MatchParent);

				this.AddView (contentContainerLayout, lp);

				this.ContentContainerLayout = contentContainerLayout;
			}
		}

		public void CreateOrUpdateContent()
		{
			this.AddElementContainerLayout ();

			this.CreateContent (true);
		}

		public void ModelRequestsScroll()
		{
			this.Post (this.UpdateScrollPositionFromModel);
		}

		/// <summary>
		/// Clears PostArrangeAction before rebuilding, so the deferred build happens once. The
		/// content is built on the UI thread, or deferred again while the model has no size.
		/// </summary>
		public void ModelWasArranged()
		{
			var scroll = this.ScrollElement;

			scroll.PostArrangeAction = null;

			this.UpdateLayoutFromModel ();

			this.RunOnUIThread(() =>
				{
					this.CreateContent (true);

					var contentContainerLayout = this.ContentContainerLayout;

					contentContainerLayout.UpdateAllLayouts();
				});
		}

		/// <summary>
		/// Only the x offset is reported; y is always 0.
		/// </summary>
		public PointF GetNativeScrollOffset()
		{
			var x = this.ComputeHorizontalScrollOffset ();

			var result = new PointF (x, 0);

			return result;
		}

		/// <summary>
		/// Always empty; the content is exposed through GetNativeElementChild.
		/// </summary>
		public IEnumerable<INativeElement> GetNativeElementChildren()
		{
			var result = new List<INativeElement> ();

			return result;
		}

		public IElement GetModel()
		{
			var result = this.ScrollElement;

			return result;
		}

		public void ClearModel()
		{
			this.ScrollElement = null;
		}

		public RectangleF GetArranged()
		{
			return this.GetAndroidArranged ();
		}

		public void UpdateVisibilityFromModel()
		{
		}

		/// <summary>
		/// Reads and clears the suggestion, converts its rectangle to an integer native Rect, and
		/// asks the base class how far to scroll to show it.
		/// </summary>
		public void UpdateScrollPositionFromModel()
		{
			var scroll = this.ScrollElement;
			var clear = scroll.GetThenClearSuggestedScroll ();
			if (clear != null)
			{
				var scrollPosition = clear.ScrollPosition;
				var animate = clear.Animate;

				var focusRect = scrollPosition.GetScrollToRect();
				var focusRectInt = focusRect.ToRect();
				var focusRectIntNative = focusRectInt.ToNative();

				var delta = ComputeScrollDeltaToGetChildRectOnScreen (focusRectIntNative);

				// This is the distance needed to bring the target's right edge to the view's right
				// edge. Example: Width 300, ScrollX 0 and target right 500 give 200. A delta of
				// 120 is smaller, so the suggestion is restored and retried on a later pass, while
				// a delta of 200 scrolls.
				var maxScrollBottom = focusRectIntNative.Right - this.Width - this.ScrollX;

				if (delta < maxScrollBottom) {
					scroll.SuggestedScroll = clear;
				} else {
					if (animate) {
						this.SmoothScrollBy (delta, 0);
					} else {
						this.ScrollBy (delta, 0);
					}
				}


			}
		}

		/// <summary>
		/// The scroll is posted after the layout updates, so it is applied on a later UI-thread
		/// pass, not during this update.
		/// </summary>
		public void UpdateLayoutFromModel()
		{
			this.UpdateLayoutParamsFromModel ();

			this.UpdateContentSizeFromModel ();

			this.Post (this.UpdateScrollPositionFromModel);
		}

		void IInvalidate.Invalidate(InvalidationType type)
		{
			this.PostMainThreadInvalidate (type);
		}

		public InvalidationType PendingInvalidations{ get; set; }

		public string ToShortString()
		{
			return this.ToAndroidShortString ();
		}

		public IEnumerable<object> GetTreeDescriptionChildren()
		{
			return this.GetAndroidChildren ();
		}

		public bool RequiresMainThreadForTreeDescription()
		{
			return false;
		}
	}

	public class HorizontalScrollViewUnprotectMethod : Android.Widget.HorizontalScrollView
	{
		public HorizontalScrollViewUnprotectMethod(Context context) : base (context)
		{

		}

		/// <summary>
		/// Public wrapper that lets AndroidBothScrollView get a horizontal delta from this
		/// instance, because the base method is protected.
		/// </summary>
		public int ComputeDX(Android.Graphics.Rect rect)
		{
			var result = this.ComputeScrollDeltaToGetChildRectOnScreen (rect);
			return result;
		}
	}
}

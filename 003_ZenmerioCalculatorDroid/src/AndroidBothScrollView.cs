/*
 * Hosts a model's scroll content in a two-axis native scroller. This vertical ScrollView holds a
 * HorizontalScrollViewUnprotectMethod (MiddleLayout), and that holds an
 * AndroidElementContainerLayout which receives the content view. The constructor builds both
 * layers in that order, because the container is added to MiddleLayout. Content is built only once
 * the model's content element has a positive arranged size; until then CreateContent leaves
 * ModelWasArranged as the ScrollElement's PostArrangeAction. Scroll requests come from the
 * ScrollElement's suggested scroll and are applied on a posted pass, which splits the target into
 * a vertical part scrolled here and a horizontal part scrolled by MiddleLayout.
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

namespace Zenmerio.Calculator.Droid
{
	public class AndroidBothScrollView : Android.Widget.ScrollView, INativeScrollElement, IScrollableNativeElement
	{
		public AndroidBothScrollView(Context context, ScrollElement element) : base (context)
		{
			this.ScrollElement = element;
			this.VerticalScrollBarEnabled = false;
			this.CreateOrUpdateMiddleAndContent ();
		}

		public ScrollElement ScrollElement { get; set; }
		public AndroidElementContainerLayout ContentContainerLayout { get; set; }
		/// <summary>
		/// Inner horizontal scroller. Its ComputeDX exposes the protected delta computation, which
		/// this class cannot call on another instance.
		/// </summary>
		public HorizontalScrollViewUnprotectMethod MiddleLayout { get; set; }

		public INativeElement GetNativeElementChild()
		{
			return this.ContentContainerLayout.NativeView;
		}

		/// <summary>
		/// Afterwards ScrollElement is null, so CreateContent, ModelWasArranged and
		/// UpdateScrollPositionFromModel would throw if called.
		/// </summary>
		public void ClearModel()
		{
			this.ScrollElement = null;
		}

		/// <summary>
		/// Always builds a new view and appends it to parent; no existing view is looked up.
		/// </summary>
		public static AndroidBothScrollView GetOrCreate(ViewGroup parent, ScrollElement model)
		{
			var result = new AndroidBothScrollView(parent.Context, model);

			parent.AddView (result);

			return result;
		}

		public void UpdateContentSizeFromModel ()
		{
			this.ContentContainerLayout.View.UpdateLayoutParamsFromModel ();

			this.ContentContainerLayout.RequestLayout ();
		}

		/// <summary>
		/// Builds the content view at most once: a non-null container View skips everything. A
		/// width or height of zero or less means the model is not arranged yet. With canDelay the
		/// build is handed to ModelWasArranged through PostArrangeAction; otherwise
		/// NotSupportedException is thrown. ContentContainerLayout must already exist, since it is
		/// read without a null check.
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
		/// Only the first call creates the container. MiddleLayout must already exist because the
		/// container is added to it, not to this view.
		/// </summary>
		public void AddElementContainerLayout()
		{
			var contentContainerLayout = this.ContentContainerLayout;

			if (contentContainerLayout == null) {
				var context = this.Context;

				contentContainerLayout = new AndroidElementContainerLayout (context);

				var lp = new FrameLayout.LayoutParams (global::Android.Views.ViewGroup.LayoutParams.WrapContent, global::Android.Views.ViewGroup.LayoutParams.MatchParent);

				this.MiddleLayout.AddView (contentContainerLayout, lp);

				this.ContentContainerLayout = contentContainerLayout;
			}
		}

		public void CreateOrUpdateContent()
		{
			this.AddElementContainerLayout ();

			this.CreateContent (true);
		}

		public void CreateOrUpdateMiddle()
		{
			var middleLayout = this.MiddleLayout;

			if (middleLayout == null) {
				var context = this.Context;

				middleLayout = new HorizontalScrollViewUnprotectMethod (context);

				var lp = new FrameLayout.LayoutParams (global::Android.Views.ViewGroup.LayoutParams.WrapContent, global::Android.Views.ViewGroup.LayoutParams.MatchParent);

				this.AddView (middleLayout, lp);

				this.MiddleLayout = middleLayout;
			}
		}

		protected override void OnDetachedFromWindow()
		{
			this.AndroidDisconnectModel ();

			base.OnDetachedFromWindow();
		}

		/// <summary>
		/// Order matters: the middle layer must exist before the content container is added into
		/// it.
		/// </summary>
		public void CreateOrUpdateMiddleAndContent()
		{
			this.CreateOrUpdateMiddle ();

			this.CreateOrUpdateContent ();
		}

		/// <summary>
		/// Posted rather than run directly, so the scroll is computed later on the UI thread's
		/// message queue.
		/// </summary>
		public void ModelRequestsScroll()
		{
			this.Post (this.UpdateScrollPositionFromModel);
		}

		/// <summary>
		/// Clears the pending action before doing any work, so a later arrangement does not build
		/// the content a second time. Content creation then runs on the UI thread, and defers
		/// again if the model still has no size.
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

		/// <summary>
		/// The horizontal offset comes from MiddleLayout and the vertical offset from this view.
		/// </summary>
		public PointF GetNativeScrollOffset()
		{
			var x = this.MiddleLayout.ScrollX;

			var result = new PointF (x, this.ScrollY);

			return result;
		}

		/// <summary>
		/// Always empty; the single content child is reached through GetNativeElementChild instead.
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

		public RectangleF GetArranged()
		{
			return this.GetAndroidArranged ();
		}

		public void UpdateVisibilityFromModel()
		{

		}

		/// <summary>
		/// Takes the pending suggestion, which clears it, and turns its target rectangle into two
		/// strips. A full-width strip gives the vertical delta from this view, and a full-height
		/// strip gives the horizontal delta from MiddleLayout.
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
				var focusRectNativeVertical = new global::Android.Graphics.Rect (0, focusRectInt.Y, 
					                             focusRectInt.Width, focusRectInt.Y + focusRectInt.Height);

				var focusRectIntNativeHorizontal = new global::Android.Graphics.Rect (focusRectInt.X, 0, 
					                                   focusRectInt.X + focusRectInt.Width, focusRectInt.Height);

					var middle = this.MiddleLayout;
				var delta = ComputeScrollDeltaToGetChildRectOnScreen (focusRectNativeVertical);
					var deltaX = middle.ComputeDX (focusRectIntNativeHorizontal);

				// This is the distance needed to bring the target's bottom into view. For a target
				// taller than the view it is the distance to its top, minus the fading edge.
				// Example: Height 500, ScrollY 0, target Y 800 and height 100 give 900 - 500 - 0 =
				// 400.
				var maxScrollVertical = focusRectInt.Height > this.Height
					? focusRectNativeVertical.Top - this.ScrollY - this.VerticalFadingEdgeLength
					: focusRectNativeVertical.Bottom - this.Height - this.ScrollY;
				var maxScrollHorizontal = focusRectIntNativeHorizontal.Right - this.Width - middle.ScrollX;

				// If either delta falls short of its needed distance, such as a vertical delta of
				// 300 against 400, nothing scrolls and the suggestion is put back for a later
				// pass.
				if (delta < maxScrollVertical || deltaX < maxScrollHorizontal) {
					scroll.SuggestedScroll = clear;
				} else {
					// When animating, only one axis moves per pass: the vertical one whenever its
					// delta is non-zero, the horizontal one otherwise. Without animation both axes
					// jump at once.
					if (animate) {
						if (delta != 0) {
							this.SmoothScrollBy (0, delta);
						} else {
							middle.SmoothScrollBy (deltaX, 0);
						}
					} else {
						this.ScrollBy (0, delta);
						middle.ScrollBy (deltaX, 0);
					}
				}
			}
		}

		/// <summary>
		/// Layout params and content size are updated first. The scroll is then posted so it runs
		/// on a later UI-thread pass rather than inside this update.
		/// </summary>
		public void UpdateLayoutFromModel()
		{
			this.UpdateLayoutParamsFromModel ();

			this.UpdateContentSizeFromModel ();

			this.Post (this.UpdateScrollPositionFromModel);
		}

		public InvalidationType PendingInvalidations{ get; set; }
		/// <summary>
		/// Invalidation is routed through PostMainThreadInvalidate instead of calling
		/// View.Invalidate here.
		/// </summary>
		void IInvalidate.Invalidate(InvalidationType type)
		{
			this.PostMainThreadInvalidate (type);
		}
	}
}

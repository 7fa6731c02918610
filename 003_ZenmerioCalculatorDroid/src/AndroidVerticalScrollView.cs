/*
 * Hosts a model's scroll content in a native ScrollView whose only direct child is an
 * AndroidElementContainerLayout. The constructor adds the container and tries to build the
 * content. If the content element has no positive arranged size, the build is deferred by leaving
 * ModelWasArranged as the ScrollElement's PostArrangeAction. Layout updates and model scroll
 * requests both post UpdateScrollPositionFromModel. That method consumes the suggested scroll and
 * scrolls along y, restoring the suggestion when the computed delta cannot reach the target yet.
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
	public class AndroidVerticalScrollView : Android.Widget.ScrollView, INativeScrollElement, IScrollableNativeElement
	{
		/// <summary>
		/// Hides the vertical scrollbar, then builds the container and content. With an unarranged
		/// model, the content comes later through ModelWasArranged.
		/// </summary>
		public AndroidVerticalScrollView(Context context, ScrollElement element) : base (context)
		{
			this.ScrollElement = element;
			this.VerticalScrollBarEnabled = false;
			this.CreateOrUpdateContent ();
		}

		public ScrollElement ScrollElement { get; set; }
		public AndroidElementContainerLayout ContentContainerLayout { get; set; }

		public INativeElement GetNativeElementChild()
		{
			return this.ContentContainerLayout.NativeView;
		}

		/// <summary>
		/// Always creates a new view and appends it to parent.
		/// </summary>
		public static AndroidVerticalScrollView GetOrCreate(ViewGroup parent, ScrollElement model)
		{
			var result = new AndroidVerticalScrollView(parent.Context, model);

			parent.AddView (result);

			return result;
		}

		public void UpdateContentSizeFromModel ()
		{
			this.ContentContainerLayout.View.UpdateLayoutParamsFromModel ();

			this.ContentContainerLayout.RequestLayout ();
		}

		/// <summary>
		/// Builds at most once: a non-null container View returns at once. A width or height of
		/// zero or less defers the build when canDelay is set, or throws NotSupportedException
		/// otherwise. ContentContainerLayout must already exist.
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
		/// The container is WrapContent wide and MatchParent high. Only the first call adds it,
		/// which keeps the single child a ScrollView allows.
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

		/// <summary>
		/// Posted so the scroll is computed later on the UI thread's queue, not inside the model's
		/// call.
		/// </summary>
		public void ModelRequestsScroll()
		{
			this.Post (this.UpdateScrollPositionFromModel);
		}

		/// <summary>
		/// Clears PostArrangeAction first, so the deferred build runs only once. It then updates
		/// the layout and builds the content on the UI thread; a zero-size model there defers again.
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
		/// x is always 0; only the vertical offset is reported.
		/// </summary>
		public PointF GetNativeScrollOffset()
		{
			var y = this.ComputeVerticalScrollOffset ();

			var result = new PointF (0, y);

			return result;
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
		/// Always empty; the content is reached through GetNativeElementChild.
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

		/// <summary>
		/// Afterwards ScrollElement is null, so methods that read it, such as
		/// UpdateScrollPositionFromModel, must not be called.
		/// </summary>
		public void ClearModel()
		{
			this.ScrollElement = null;
		}

		public void UpdateVisibilityFromModel()
		{
		}

		public RectangleF GetArranged()
		{
			return this.GetAndroidArranged ();
		}

		protected override void OnDetachedFromWindow()
		{
			this.AndroidDisconnectModel ();

			base.OnDetachedFromWindow();
		}

		/// <summary>
		/// The suggestion is read and cleared. It is restored when the delta falls short of the
		/// distance from the visible bottom to the target bottom (to the target top for a target
		/// taller than the view), so a later pass can retry.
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

				// Example: Height 400, ScrollY 100, target Top 700 and Bottom 800 give 800 - 400 -
				// 100 = 300. A target 600 high with Top 1000 and fading edge 0 gives 1000 - 100 -
				// 0 = 900.
				var maxScrollBottom = focusRectInt.Height > this.Height
					? focusRectInt.Top - this.ScrollY - this.VerticalFadingEdgeLength
					: focusRectInt.Bottom - this.Height - this.ScrollY;

				if (delta < maxScrollBottom) {
					scroll.SuggestedScroll = clear;
				} else {
					if (animate) {
						this.SmoothScrollBy (0, delta);
					} else {
						this.ScrollBy (0, delta);
					}
				}


			}
		}

		/// <summary>
		/// Layout params and content size are updated first, then the scroll is posted for a later
		/// UI-thread pass.
		/// </summary>
		public void UpdateLayoutFromModel()
		{
			this.UpdateLayoutParamsFromModel ();

			this.UpdateContentSizeFromModel ();

			this.Post (this.UpdateScrollPositionFromModel);
		}

		public InvalidationType PendingInvalidations{ get; set; }
		/// <summary>
		/// Invalidation is posted through PostMainThreadInvalidate rather than done here.
		/// </summary>
		void IInvalidate.Invalidate(InvalidationType type)
		{
			this.PostMainThreadInvalidate (type);
		}
	}
}

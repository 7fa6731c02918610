/*
 * Shows a scroll element's content in a view that scrolls both ways. This vertical ScrollView
 * holds a horizontal scroll view (MiddleLayout), which holds the element container
 * (ContentContainerLayout) that hosts the content view. The middle layer is built before the
 * container because the container is added to MiddleLayout. Content is created only once the
 * model's scroll content has a positive arranged size; until then a post-arrange callback on the
 * model retries creation. Scroll requests are read from the model's suggested scroll, split into a
 * vertical delta for this view and a horizontal delta for the middle layer, and put back on the
 * model when they are not met yet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.ReferenceResources;
using ARectangle = Android.Graphics.Rect;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid
{
	public class AndroidBothScrollView : ScrollView, INativeScrollElement, INativeElement, IGetArranged, INativeElementParent, ITreeDescription, INativeInvalidate, IInvalidate, IGetElementModel, IGetModel<IElement>, IGetNativeScrollOffset, IScrollableNativeElement
	{
		public ScrollElement ScrollElement { get; set; }
		public AndroidElementContainerLayout ContentContainerLayout { get; set; }
		public HorizontalScrollViewUnprotectMethod MiddleLayout { get; set; }
		/// <summary>
		/// Reads the hosted view through ContentContainerLayout, so the container must already
		/// exist; the constructor creates it.
		/// </summary>
		public INativeElement GetNativeElementChild()
		{
			var elementContainer = this.ContentContainerLayout;
			var result = elementContainer.NativeView;
			return result;
		}

		public void ClearModel()
		{
			ScrollElement = null;
		}

		public AndroidBothScrollView(Android.Content.Context context, ScrollElement element) : base(context)
		{
			ScrollElement = element;
			this.VerticalScrollBarEnabled = false;
			CreateOrUpdateMiddleAndContent();
		}

		public static AndroidBothScrollView GetOrCreate(ViewGroup parent, ScrollElement model)
		{
			var result = new AndroidBothScrollView(parent.Context, model);
			parent.AddView(result);
			return result;
		}

		public void UpdateContentSizeFromModel()
		{
			var container = ContentContainerLayout;
			var view2 = container.View;

			// The hosted content view's layout params are refreshed from the model before the
			// container is asked to lay out again.
			view2.UpdateLayoutParamsFromModel();

			container.RequestLayout();
		}

		public void CreateContent(bool canDelay)
		{
			var container = ContentContainerLayout;
			var element = container.View;

			// Content is created at most once: a container that already hosts a view is left
			// unchanged.
			if (element == null)
			{
				var model = this.ScrollElement;
				var scrollContent = model.GetScrollContentElement();
				var arranged = scrollContent.Arranged;
				var size = arranged.Size;
				// Both dimensions must be positive; e.g. an arranged size of 300×0 counts as not
				// yet arranged.
				var sizeOkay = size.Width > 0 && size.Height > 0;

				if (sizeOkay)
				{
					container.CreateContentView(scrollContent, size, true);
				}
				else
				{
					if (canDelay)
					{
						// The model calls this back after arrangement, and ModelWasArranged then
						// retries CreateContent.
						model.PostArrangeAction = () => this.ModelWasArranged();
					}
					else
					{
						// Callers that cannot wait get an exception instead of an empty container.
						throw new NotSupportedException();
					}
				}
			}
		}

		public void AddElementContainerLayout()
		{
			var result = ContentContainerLayout;
			if (result == null)
			{
				var context = Context;
				result = new AndroidElementContainerLayout(context);
				// Width wraps the content while height fills the middle layer.
				var layoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
				var middle = MiddleLayout;
				middle.AddView(result, layoutParams);
				ContentContainerLayout = result;
			}
		}

		public void CreateOrUpdateContent()
		{
			AddElementContainerLayout();
			CreateContent(canDelay: true);
		}

		public void CreateOrUpdateMiddle()
		{
			HorizontalScrollViewUnprotectMethod result = MiddleLayout;
			if (result == null)
			{
				var context = this.Context;
				result = new HorizontalScrollViewUnprotectMethod(context);
				var layoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
				this.AddView(result, layoutParams);

				MiddleLayout = result;
			}
		}

		/// <summary>
		/// Disconnects from the model before the base detach runs.
		/// </summary>
		protected override void OnDetachedFromWindow()
		{
			this.DisconnectModel();
			base.OnDetachedFromWindow();
		}

		public void CreateOrUpdateMiddleAndContent()
		{
			CreateOrUpdateMiddle();
			CreateOrUpdateContent();
		}

		public void ModelRequestsScroll()
		{
			Post(() => UpdateScrollPositionFromModel());
		}

		public void ModelWasArranged()
		{
			var model = ScrollElement;
			// The callback is cleared before any work runs, so it does not fire again unless
			// CreateContent registers it anew.
			model.PostArrangeAction = null;
			UpdateLayoutFromModel();

			// Layout params are updated in the calling thread; content creation and the
			// container's layout pass are marshalled to the UI thread.
			this.RunOnUIThread(
				() =>
				{
					CreateContent(canDelay: true);
					var container = ContentContainerLayout;
					container.UpdateAllLayouts();
				});
		}

		public string ToShortString()
		{
			return this.ToAndroidShortString();
		}

		public IEnumerable<object> GetTreeDescriptionChildren()
		{
			return this.GetAndroidChildren();
		}

		public bool RequiresMainThreadForTreeDescription()
		{
			return false;
		}

		/// <summary>
		/// Reports the horizontal offset of MiddleLayout and the vertical offset of this view.
		/// </summary>
		public PointF GetNativeScrollOffset()
		{
			var offsetOfThis = this.ScrollY;
			var result = new PointF(MiddleLayout.ScrollX, offsetOfThis);
			return result;
		}

		/// <summary>
		/// Always empty; the hosted content is reached through GetNativeElementChild instead.
		/// </summary>
		public IEnumerable<INativeElement> GetNativeElementChildren()
		{
			var result = new List<INativeElement>();
			return result;
		}

		public IElement GetModel()
		{
			IElement result = ScrollElement;
			return result;
		}

		public RectangleF GetArranged()
		{
			return this.GetAndroidArranged();
		}

		public void UpdateVisibilityFromModel()
		{
		}

		public ThicknessF GetScrollerPadding(bool includingInvisibleScrollers)
		{
			return ThicknessF.Zero;
		}

		public void UpdateScrollPositionFromModel()
		{
			var model = ScrollElement;
			// The suggestion is taken off the model here and is stored back below only when the
			// scroll cannot be done now.
			var scrollModel = model.GetThenClearSuggestedScroll();
			if (scrollModel != null)
			{
				var scrollToRect = scrollModel.ScrollPosition;
				var animate = scrollModel.Animate;
				var rt = scrollToRect.GetScrollToRectForModel(model);
				var rtInt = rt.ToRect();
				var x = rtInt.X;
				var y = rtInt.Y;
				var width = rtInt.Width;
				var height = rtInt.Height;

				// The vertical target starts at x 0 in this view's coordinates and the horizontal
				// target starts at y 0 in MiddleLayout's, so each scroller judges only its own
				// axis.
				var visibleRectInNativeElement = new ARectangle(0, y, width, y + height);
				var visibleRectInMiddle = new ARectangle(x, 0, x + width, height);
				var middle = MiddleLayout;

				var topDistance = this.ComputeScrollDeltaToGetChildRectOnScreen(visibleRectInNativeElement);
				var lefthDistance = middle.ComputeDX(visibleRectInMiddle);

				// Distance needed: for a target taller than the viewport, enough to align its top
				// (less the fading edge); otherwise enough to bring its bottom to the viewport
				// bottom. E.g. Height 500, ScrollY 0, target y 800 and height 100 gives 900 - 500
				// - 0 = 400.
				var cannotMoveTopAnyMore = height > Height
					? visibleRectInNativeElement.Top - ScrollY - VerticalFadingEdgeLength
					: visibleRectInNativeElement.Bottom - Height - ScrollY;
				var cannotMoveLeftAnyMore = (visibleRectInMiddle.Right - Width) - middle.ScrollX;

				// If either computed delta falls short of the needed distance, nothing scrolls now
				// and the suggestion goes back on the model for a later attempt.
				if (topDistance < cannotMoveTopAnyMore ||
					lefthDistance < cannotMoveLeftAnyMore)
				{
					model.SuggestedScroll = scrollModel;
				}
				else if (animate)
				{
					// Animation moves one axis per call: vertical when it has a delta, otherwise
					// horizontal.
					if (topDistance != 0)
					{
						SmoothScrollBy(0, topDistance);
					}
					else
					{
						middle.SmoothScrollBy(lefthDistance, 0);
					}
				}
				else
				{
					ScrollBy(0, topDistance);
					middle.ScrollBy(lefthDistance, 0);
				}
			}
		}

		public void UpdateLayoutFromModel()
		{
			// This view's params are updated first, then the content's, and the scroll is queued
			// for a later turn of the UI loop.
			this.UpdateLayoutParamsFromModel();

			UpdateContentSizeFromModel();

			// scroll from model.
			Post(() => UpdateScrollPositionFromModel());
		}

		public InvalidationType PendingInvalidations { get; set; }

		void IInvalidate.Invalidate(InvalidationType type)
		{
			this.PostMainThreadInvalidate(type);
		}

		public SizeF GetScrollContentSize()
		{
			return ContentContainerLayout.GetNativeSize();
		}
	}
}

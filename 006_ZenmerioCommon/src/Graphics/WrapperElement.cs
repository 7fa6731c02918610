/*
 * Element that layers an optional overlay above a content element, with Overlay as the foreground
 * and Content as the background. Its measured size is the content's size. All six size properties
 * read from and write to the content; with no content they return LinearMeasure.Empty and ignore
 * writes. Arranging gives the content the whole size at the origin and lays the overlay out in the
 * frame OverlayFrame picks.
 */
using System;

namespace Zenmerio.Common.Graphics
{
	public class WrapperElement<TOverlay> : ForegroundAndBackgroundElement<TOverlay, IElement>, IGetSetContentElement
		where TOverlay : IElement
	{
		public TOverlay Overlay
		{
			get => Foreground;
			set
			{
				Foreground = value;
			}
		}

		public virtual IElement Content
		{
			get => Background;
			set
			{
				Background = value;
			}
		}

		public WrapperElement(IElement parent, Func<IElement, TOverlay> createOverlay, Func<IElement, IElement> createContent) : base(parent, createOverlay, createContent)
		{
		}

		public override System.Drawing.SizeF DoUnadjustedMeasure(System.Drawing.SizeF available)
		{
			var content = Content;
			// Content must be present here; the wrapper's measured size is a copy of the
			// content's.
			content.Measure(available);
			var contentMeasured = content.Measured;
			var measured = new System.Drawing.SizeF(contentMeasured);
			return measured;
		}


		protected virtual System.Drawing.RectangleF OverlayFrame(System.Drawing.SizeF size, System.Drawing.RectangleF fromRect)
		{
			System.Drawing.RectangleF frame;
			// An empty fromRect makes the overlay cover the whole element from (0,0); otherwise
			// the size and fromRect are passed to LargestRectNotContaining.
			if (fromRect.IsEmpty)
			{
				frame = new System.Drawing.RectangleF(new System.Drawing.PointF(), size);
			}
			else
			{
				frame = size.LargestRectNotContaining(fromRect);
			}
			return frame;
		}

		System.Drawing.RectangleF OverlayFromRect { get; set; }

		public override void UnadjustedArrangeChildren(System.Drawing.SizeF size)
		{
			System.Drawing.RectangleF overlayFrame = this.OverlayFrame(size, OverlayFromRect);
			var relativeToContentFrame = new System.Drawing.RectangleF(new System.Drawing.PointF(), size);
			var content = Content;
			// Width and Height are pinned to the assigned size before the content is arranged at
			// the origin.
			content.Width = size.Width;
			content.Height = size.Height;
			content.Arrange(relativeToContentFrame);
			IElement theOverlay = this.Overlay;
			if (null != theOverlay)
			{
				theOverlay.Layout(overlayFrame);
			}
		}


		public LinearMeasure GetContentLinearMeasure(Func<IElement, LinearMeasure> getter)
		{
			var content = Content;
			LinearMeasure retVal;
			if (content != null)
			{
				retVal = getter(content);
			}
			else
			{
				retVal = LinearMeasure.Empty;
			}

			return retVal;
		}

		public void SetContentLinearMeasure(LinearMeasure value, Action<LinearMeasure> setter)
		{
			bool hasContent = Content != null;
			// The setter lambdas write to Content directly, so this check is what keeps them from
			// running without content.
			if (hasContent)
			{
				setter(value);
			}
		}

		public override LinearMeasure MinHeight
		{
			get => GetContentLinearMeasure((e) => e.MinHeight);
			set => SetContentLinearMeasure(value, (v) => Content.MinHeight = v);
		}
		public override LinearMeasure MaxHeight
		{
			get => GetContentLinearMeasure((e) => e.MaxHeight);
			set => SetContentLinearMeasure(value, (v) => Content.MaxHeight = v);
		}

		public override LinearMeasure MinWidth
		{
			get => GetContentLinearMeasure((e) => e.MinWidth);
			set => SetContentLinearMeasure(value, (v) => Content.MinWidth = v);
		}
		public override LinearMeasure MaxWidth
		{
			get => GetContentLinearMeasure((e) => e.MaxWidth);
			set => SetContentLinearMeasure(value, (v) => Content.MaxWidth = v);
		}
		public override LinearMeasure Width
		{
			get => GetContentLinearMeasure((e) => e.Width);
			set => SetContentLinearMeasure(value, (v) => Content.Width = v);
		}
		public override LinearMeasure Height
		{
			get => GetContentLinearMeasure((e) => e.Height);
			set => SetContentLinearMeasure(value, (v) => Content.Height = v);
		}

		public IElement GetContentElement()
		{
			return Content;
		}

		public void SetContentElement(IElement value)
		{
			// Passing the current content does nothing. Otherwise the old content's parent is
			// cleared before the swap, and the new content is parented to this wrapper.
			var oldContent = GetContentElement();
			if (oldContent != value)
			{
				if (oldContent != null)
				{
					oldContent.SetParent(null);
				}
				Content = value;
				value.SetParent(this);
			}
		}
	}
}

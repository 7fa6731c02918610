/*
 * Pairs an overlay element in front of a content element, and only the content decides the size.
 * Measuring measures the content alone. Arranging gives the content the full frame and lays the
 * overlay out in the frame from OverlayFrame, which covers the whole area unless a subclass
 * overrides it. The min, max, width and height properties read from and write to the content, so
 * the wrapper keeps no size settings of its own.
 */
using System;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public class WrapperElement<TOverlay> : PairElement<TOverlay, IElement>, IGetContentElement where TOverlay:IElement
    {
        public WrapperElement(TOverlay overlay, IElement content) : base(overlay, content)
        {
        }

        public TOverlay Overlay
        {
            get { return Foreground; }
            set { Foreground = value; }
        }

        /// <summary>
        /// Content is also known as background.
        /// </summary>
        public virtual IElement Content
        {
            get { return Background; }
            set { Background = value; }
        }

        /// <summary>
        /// The overlay is not measured here; it only receives a frame later, in
        /// UnadjustedArrangeChildren.
        /// </summary>
        public override SizeL DoUnadjustedMeasure(SizeF available)
        {
            var content = Content;
            content.Measure(available);
            var result = content.Measured;

            var sizeL = new SizeL(result);
            return sizeL;
        }

        /// <summary>
        /// Subclasses override this to place the overlay in part of the wrapper. The default frame
        /// starts at the origin and spans the whole size.
        /// </summary>
        protected virtual RectangleF OverlayFrame(SizeF size)
        {
            return new RectangleF(new PointF(), size);
        }


        public override void UnadjustedArrangeChildren(SizeF size)
        {
            var overlayFrame = OverlayFrame(size);
            var backgroundFrame = new RectangleF(new PointF(), size);

            var content = Content;
            // The content's own Width and Height settings are overwritten with the assigned size
            // before it is arranged into a frame of that same size.
            content.Width = size.Width;
            content.Height = size.Height;

            content.Arrange(backgroundFrame);

            // The overlay gets Layout rather than Arrange and is skipped when null. Both frames
            // are in the wrapper's local coordinates, starting at the origin.
            var overlayAsELement = (IElement)Overlay;
            if (overlayAsELement != null)
            {
                overlayAsELement.Layout(overlayFrame);
            }
        }

        /// <summary>
        /// Returns LinearMeasure.Empty when there is no content, so the constraint properties below
        /// read as unset instead of dereferencing null.
        /// </summary>
        public LinearMeasure GetContentLinearMeasure(Func<IElement, LinearMeasure> getter)
        {
            var content = Content;
            var contentNotNull = content != null;
            var result = contentNotNull ? getter(content) : LinearMeasure.Empty;

            return result;
        }

        /// <summary>
        /// The setter runs only when content exists, so with no content the value is dropped. An
        /// Empty value is passed on like any other.
        /// </summary>
        public void SetContentLinearMeasure(LinearMeasure value, Action<LinearMeasure> setter)
        {
            var content = Content;
            var contentNotNull = content != null;
            var contentValueEmpty = value == LinearMeasure.Empty;
            if (contentNotNull)
            {
                setter(value);
            }
        }

        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
        }

        /// <summary>
        /// Each size property forwards through these two helpers. Setting MinHeight on the wrapper
        /// changes the content's MinHeight, and reading it back returns the content's value.
        /// </summary>
        public override LinearMeasure MinHeight
        {
            get
            {
                var result = GetContentLinearMeasure(e => e.MinHeight);
                return result;
            }
            set { SetContentLinearMeasure(value, v => Content.MinHeight = v); }
        }

        public override LinearMeasure MaxHeight
        {
            get
            {
                var result = GetContentLinearMeasure(e => e.MaxHeight);
                return result;
            }
            set { SetContentLinearMeasure(value, v => Content.MaxHeight = v); }
        }

        public override LinearMeasure MinWidth
        {
            get
            {
                var result = GetContentLinearMeasure(e => e.MinWidth);
                return result;
            }
            set { SetContentLinearMeasure(value, v => Content.MinWidth = v); }
        }

        public override LinearMeasure MaxWidth
        {
            get
            {
                var result = GetContentLinearMeasure(e => e.MaxWidth);
                return result;
            }
            set { SetContentLinearMeasure(value, v => Content.MaxWidth = v); }
        }


        public override LinearMeasure Width
        {
            get
            {
                var result = GetContentLinearMeasure(e => e.Width);
                return result;
            }
            set
            {
                SetContentLinearMeasure(value, v => Content.Width = v);
            }

        }

        public override LinearMeasure Height
        {
            get
            {
                var result = GetContentLinearMeasure(e => e.Height);
                return result;
            }
            set { SetContentLinearMeasure(value, v => Content.Height = v); }
        }


        public IElement GetContentElement()
        {
            var result = Content;
            return result;
        }
    }
}

/*
 * Lays a foreground and a background element into the same space. The underlying pair stores the
 * background as First and the foreground as Second. Measuring measures both children and returns
 * the Union of their measured sizes. Arranging gives each child a frame from an overridable
 * method, and by default both frames are the whole assigned area. Subclasses change placement by
 * overriding ForegroundFrame or BackgroundFrame.
 */
#region
using System;
using System.Linq;
using System.Drawing;
using TForeground = Zenmerio.Common.Graphics.IElement;
using TBackground = Zenmerio.Common.Graphics.IElement;
#endregion

namespace Zenmerio.Common.Graphics
{
    public class ForegroundAndBackgroundElement<TForeground, TBackground> : PairElement<TBackground, TForeground> where TForeground : IElement where TBackground : IElement
    {
        /// <summary>
        /// The base takes the background factory first, which is why Background reads First and
        /// Foreground reads Second.
        /// </summary>
        public ForegroundAndBackgroundElement(IElement parent, Func<IElement, TForeground> foreground, Func<IElement, TBackground> background) : base(parent, background, foreground)
        {

        }

        public TForeground Foreground
        {
            get
            {
                return this.Second;
            }
            set
            {
                this.Second = value;
            }
        }
        public TBackground Background
        {
            get
            {
                return First;
            }
            set
            {
                First = value;
            }
        }

        public override SizeF DoUnadjustedMeasure(SizeF available)
        {
            // Children are measured first, because the Measured values read below come from that
            // pass.
            this.MeasureChildren(available);
            // A missing child counts as an empty size in the union.
            var hasForeground = (object)this.Foreground != null;
            var hasBackground = (object)this.Background != null;
            var foregroundSize = hasForeground ? this.Foreground.Measured : new SizeF();
            var backgroundSize = hasBackground ? this.Background.Measured : new SizeF();
            var realSize = foregroundSize.Union(backgroundSize);
            return new SizeF(realSize);
        }

        /// <summary>
        /// Both frame methods default to ToRectangleF of the assigned size, so unless overridden
        /// the two children overlap exactly.
        /// </summary>
        protected virtual RectangleF ForegroundFrame(SizeF assigned)
        {
            return assigned.ToRectangleF();
        }
        protected virtual RectangleF BackgroundFrame(SizeF assigned)
        {
            return assigned.ToRectangleF();
        }
        protected virtual void ArrangeForeground(SizeF assigned)
        {
            var foreground = this.Foreground as IElement;
            if (foreground != null)
            {

                RectangleF frame = ForegroundFrame(assigned);
                if (frame.Y < 0)
                {
                    frame = ForegroundFrame(assigned);
                }
                foreground.Arrange(frame);
            }
        }
        protected virtual void ArrangeBackground(SizeF assigned)
        {
            var background = this.Background as IElement;
            if (background != null)
            {
                RectangleF frame = BackgroundFrame(assigned);
                background.Arrange(frame);
            }
        }

        /// <summary>
        /// The foreground is arranged before the background. Either child may be null, in which
        /// case it is skipped.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            ArrangeForeground(assigned);
            ArrangeBackground(assigned);
        }
    }
}

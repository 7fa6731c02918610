/*
 * Serves as a generic base for an element made of one foreground child and one background child,
 * either of which may be null. Children are listed background first and measured together. The
 * pair's size is the union of the two measured sizes. By default both children are arranged into
 * the full assigned area starting at the origin. Subclasses reposition either child by overriding
 * ForegroundFrame or BackgroundFrame, or change the order by overriding the Arrange methods.
 */
using System.Collections.Generic;
using System.Linq;


using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public class PairElement<TForeground, TBackground> : Element 
        where TForeground : IElement where TBackground : IElement
    {
        public PairElement(TForeground foreground, TBackground background) : base()
        {
            this.Foreground = foreground;
            this.Background = background;
        }

        public TForeground Foreground { get; set; }
        public TBackground Background { get; set; }

        /// <summary>
        /// Null children are left out, so the list holds zero, one or two entries, with the
        /// background before the foreground.
        /// </summary>
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var fg = (IElement)Foreground;
            var bg = (IElement)Background;
            var rtn = new List<IElement>();

            if (bg != null)
            {
                rtn.Add(bg);
            }

            if (fg != null)
            {
                rtn.Add(fg);
            }

            return rtn;
        }

        /// <summary>
        /// A null child counts as an empty size. The two measured sizes are then combined with
        /// Union to give the pair's size.
        /// </summary>
        public override SizeL DoUnadjustedMeasure(SizeF available)
        {
            MeasureChildren(available);

            var foregroundNotNull = Foreground != null;
            var backgroundNotNull = Background != null;

            var fgMeasured = foregroundNotNull ? Foreground.Measured : new SizeF();
            var bgMeasured = backgroundNotNull ? Background.Measured : new SizeF();

            var union = fgMeasured.Union(bgMeasured);
            var measured = new SizeL(union);
            return measured;
        }

        /// <summary>
        /// Both frame defaults return the whole assigned size as a rectangle at the origin.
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
            var fg = (IElement)Foreground;

            if (fg != null)
            {
                var frame = ForegroundFrame(assigned);
                fg.Arrange(frame);
            }
        }

        protected virtual void ArrangeBackground(SizeF assigned)
        {
            var bg = (IElement)Background; 
            
            if (bg != null)
            {
                var frame = BackgroundFrame(assigned);
                bg.Arrange(frame);
            }
        }

        /// <summary>
        /// The foreground is arranged before the background, and each Arrange call is skipped when
        /// its child is null.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            ArrangeForeground(assigned);
            ArrangeBackground(assigned);
        }

        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
        }
    }

}

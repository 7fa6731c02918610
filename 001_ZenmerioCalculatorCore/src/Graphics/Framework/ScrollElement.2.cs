/*
 * Typed scroll element that holds a content element implementing IScrollContentElement and keeps
 * it laid out against the scroll element's own size. DoMeasure passes the new size to the content.
 * Only when that size changed does DoMeasure clear the content's layout and lay it out again.
 * RemeasureTree forces the same layout from the current arranged size after clearing the content's
 * whole layout tree.
 */
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using static Zenmerio.Common.Debugging.CommonDebug;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public class ScrollElement<TContent> :
        ScrollElement
        where TContent : Element, IScrollContentElement
    {
        public ScrollElement(ScrollDirection direction) : base(direction)
        {
        }

        public TContent ContentElement { get; set; }

        public void SetContentBackgroundColor(Color color)
        {
            var content = ContentElement;
            content.BackgroundColor = color;
        }

        public override IElement GetContentElement()
        {
            var answer = ContentElement;
            return answer as IElement;
        }

        public void LayoutContent(SizeF mySize)
        {
            // A zero or negative dimension skips layout entirely, leaving the content's parent
            // size and layout as they were.
            var sizeIsSane = (mySize.Width > 0) && (mySize.Height > 0);
            var content = this.ContentElement;
            if (sizeIsSane)
            {
                // The parent size is set first so the content's Measured and AdjustBounds see the
                // new viewport. Children are then measured with the scrolling axes unbounded and
                // arranged at their measured size.
                content.SetParentSizeForIsScrolling(mySize);
                this.MeasureChildren(mySize);
                this.ArrangeContent();
                var arrangedProperly = content.Arranged;
            }
        }

        public override SizeF DoMeasure(SizeF available)
        {
            SizeF myMeasure;
            {
                var raw = base.DoMeasure(available);
                myMeasure = raw;
            }
            var content = ContentElement;
            // Layout is redone only on a size change, so repeated measure passes at the same size
            // do no extra work.
            if (content.SetParentSizeForIsScrolling(myMeasure))
            {
                (content as IElement).ClearLayout();
                LayoutContent(myMeasure);
            }
            return myMeasure;
        }

        public void RemeasureTree()
        {
            var content = ContentElement;
            (content as IElement).ClearLayoutTree(ElementChildTypes.All);
            // Uses the arranged size, so this must run after the scroll element itself has been
            // arranged.
            var mySize = this.Arranged.Size;
            LayoutContent(mySize);
        }
    }
}

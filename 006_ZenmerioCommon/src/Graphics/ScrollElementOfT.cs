/*
 * Hosts one content element of a specific type inside a scroll element, keeping the content's
 * parent link in step with which element is assigned. Content can be supplied later through the
 * property or built at construction by a factory that receives this element. When a measure pass
 * yields a new size, the content's layout is cleared and measured and arranged again at that size;
 * RemeasureTree forces the same at the last arranged size.
 */
using System;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Common.Graphics
{
    public class ScrollElement<TContent> : ScrollElement where TContent : IElement, IScrollContentElement
    {
        #region Private fields

        private TContent _ContentElement { get; set; }

        #endregion Private fields

        #region Public properties

        public TContent ContentElement
        {
            get => _ContentElement;
            // Only acts when the value differs: the old content is detached before the new one is
            // attached, so a replaced element no longer points at this scroll element.
            set
            {
                if (AnyType.DoesNotEqual(value, _ContentElement))
                {
                    _ContentElement?.SetParent(null);
                    _ContentElement = value;
                    value.SetParent(this);
                }
            }
        }
        public void SetContentBackgroundColor(Color color)
        {
            ContentElement.SetBackgroundColor(color);
        }


        public override IScrollContentElement GetScrollContentElement()
        {
            return ContentElement;
        }

        #endregion Public properties

        #region Public constructors/destructors/finalizers

        /// <summary>
        /// Constructor to use when you are CREATING the scroll element,
        /// but do not yet know the content element and therefore have to add it later
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="direction"></param>
        public ScrollElement(IElement parent, ScrollDirection direction) : base(parent, direction) { }

        /// <summary>
        /// The factory receives this instance, so the content can be created with it as parent;
        /// assigning through the property then sets the parent link.
        /// </summary>
        public ScrollElement(IElement parent, ScrollDirection direction, Func<ScrollElement<TContent>, TContent> createContent)
            : this(parent, direction)
        {
            ContentElement = createContent(this);
        }

        #endregion Public constructors/destructors/finalizers

        public void LayoutContent(SizeF mySize)
        {
            // Both sides must be positive: a size of 0 by 300 skips measuring and arranging
            // entirely.
            bool callMeasure = mySize.Width > 0 && mySize.Height > 0;
            TContent ContentElement = this.ContentElement;
            if (callMeasure)
            {
                MeasureChildren(mySize);
                ArrangeContent(mySize);
                var Arranged = ContentElement.Arranged;
            }
        }
        public override SizeF DoMeasure(SizeF available)
        {
            // The previous size is kept so the content is cleared and laid out again only when the
            // base measure returns a different size.
            var oldmeasured = Measured;
            var measured = base.DoMeasure(available);
            if (measured != oldmeasured)
            {
                ((IClearLayout)ContentElement).ClearLayout(false);
                LayoutContent(measured);
            }
            return measured;
        }

        public void RemeasureTree()
        {
            ContentElement.ClearLayoutTree(ElementChildTypes.All);
            // Reuses the last arranged size instead of measuring again, so the tree is laid out at
            // its current on-screen size.
            SizeF lastsize = Arranged.Size;
            LayoutContent(lastsize);
        }
    }
}

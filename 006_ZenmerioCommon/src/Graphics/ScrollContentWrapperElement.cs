/*
 * Scroll content that wraps a single content element built by a factory, which is given this
 * wrapper. The wrapper's own measured size is the content's measured size, taken after the
 * children are measured. That content is the only default child and is arranged into the full
 * internal size.
 */
#region
using System;
using System.Collections.Generic;
using TContent = Zenmerio.Common.Graphics.IElement;
using System.Drawing;
#endregion
namespace Zenmerio.Common.Graphics
{
    public class ScrollContentWrapperElement<TContent> : ScrollContentElement where TContent : IElement
    {
        private TContent _ContentElement;
        public TContent ContentElement
        {
            get { return _ContentElement; }
            set
            {
                // When AnyType.DoesNotEqual reports no change, the assignment does nothing.
                // Otherwise the new element is stored and its parent is set to this wrapper.
                if (!AnyType.DoesNotEqual(value, _ContentElement)) return;
                _ContentElement = value;
                IElementAdditions.SetParent(value, this);
            }
        }

        /// <summary>
        /// This is odd, but the idea is your createContent will replace all content.
        /// </summary>
        public ScrollContentWrapperElement(ScrollElement parent, Func<ScrollContentWrapperElement<TContent>, TContent> createContent) : base(parent)
        {
            // Runs after base construction, so the factory can already use this wrapper.
            this.ContentElement = createContent(this);
        }
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            // The cast goes through ILayout to read the content's Measured, so the content must
            // have been measured before this runs.
            return ((ILayout)this.ContentElement).Measured;
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            yield return this.ContentElement;
        }
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            this.ContentElement.Arrange(internalSize);
        }
    }
}

using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    /// <summary>
    /// A test element that I used to test mouse clicks double-clicking (etc)</summary>
    public class TestTapGestureContainerElement : Element
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TestTapGestureContainerElement()
        {
            CreateContent();
        }

        /// <summary>
        /// The text content element</summary>
        public TestTapGestureContentElement Content
        {
            // Content is never assigned here. Only ContentElement is set and used for layout and
            // children.
            get;
            set;
        }

        /// <summary>
        /// The text content element.</summary>
        public TestTapGestureContentElement ContentElement
        {
            get;
            set;
        }

        /// <summary>
        /// Creates the content.
        /// </summary>
        public void CreateContent()
        {
            var element = new TestTapGestureContentElement();
            // The content is created once in the constructor and never replaced.
            ContentElement = element; // no Layout for this at present
        }

        /// <summary>
        /// The frame in which the content is arranged.
        /// </summary>
        public RectangleF ContentFrame()
        {
            // A fixed 320 by 80 frame at the origin that ignores the container's size.
            return new RectangleF(0, 0, 320, 80);
        }

        /// <summary>
        /// Arranges the object for layout.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            ContentElement.Arrange(ContentFrame());
        }

        /// <summary>
        /// Sets up the children of this element.
        /// </summary>
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            yield return ContentElement;
        }

    }
}

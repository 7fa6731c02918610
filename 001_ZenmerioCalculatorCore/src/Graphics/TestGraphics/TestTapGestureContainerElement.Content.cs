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
    public partial class TestTapGestureContainerElement
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TestTapGestureContainerElement() : base(null)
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

    }
}

/*
 * A test element that fills its bounds with green and reacts to taps through one tap recognizer.
 * The recognizer is its only touch handler and calls back into GestureRecognizerChangedState,
 * which opens the copy/paste menu over the element's bounds on a double tap. CanPerform reports
 * Copy and Paste as available, presumably so that menu can offer them.
 */
using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Gestures;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    /// <summary>
    /// The content of a TestTapGestureContainerElement... shows the copy/paste menu on a double tap.</summary>
    public class TestTapGestureContentElement : Element, IGestureRecognizerListener
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TestTapGestureContentElement(IElement parent) : base(parent)
        {
            Recognizer = new TapGestureRecognizer(this);
            SetBackgroundColor(Color.Beige);
        }

        private TapGestureRecognizer Recognizer
        {
            get;
            set;
        }

        public override IEnumerable<ITouchHandler> GetTouchHandlers()
        {
            // The recognizer is the only handler yielded, so touches on this element reach code
            // only through it.
            yield return Recognizer;
        }

        /// <summary>
        /// The rectangle the menu is shown for... our bounds.</summary>
        public RectangleF MenuRect
        {
            get
            {
                return this.Bounds();
            }
        }

        public void GestureRecognizerChangedState(GestureRecognizer recognizer)
        {
            var tapRecognizer = recognizer as TapGestureRecognizer;
            int nTaps = tapRecognizer.NTaps;
            // The menu opens only when the count is exactly two; a single tap or a third tap does
            // nothing.
            if (nTaps == 2)
            {
                var rect = MenuRect;
                this.ShowCopyPasteMenu(rect);
            }
        }

        public override void Draw(GraphicsContext g)
        {
            var rect = MenuRect;
            g.DrawAndFillRectangle(rect, 0f, Color.Green, Color.Green);
        }

        public override bool CanPerform(EditAction action)
        {
            switch (action)
            {
                // Copy and Paste share one return through case fall-through; every other action
                // gives false.
                case EditAction.Copy:
                case EditAction.Paste:
                    return true;
                default:
                    return false;
            }
        }
    }
}

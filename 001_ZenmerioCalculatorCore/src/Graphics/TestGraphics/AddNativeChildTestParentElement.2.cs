/*
 * A green test parent element that draws a "parent" label and holds at most one native child in
 * Child. Each Add method does nothing while Child is set. Otherwise it builds a child and passes
 * it through SetAndArrange, which measures it against the content bounds and centres it via
 * ChildFrame, then registers it with AddNativeChild. MoveNativeChildElement shifts the
 * already-arranged child without measuring it again. RemoveNativeChildElement unregisters the
 * child and clears Child so it can be added again. The button tree's button calls
 * MoveNativeChildElement, so pressing it moves its own wrapper.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public class AddNativeChildTestParentElement : Element
    {
        // supports testing of the muck involved
        // in moving native children around,
        // possibly after they have been measured
        public AddNativeChildTestParentElement()
        {
            SetBackgroundColor(System.Drawing.Color.Green);
        }

        public override void LocalDraw(GraphicsContext g)
        {
            Func<CoreFont> fg =
                () => CommonFonts.ProportionalFont(1.2f);
            var at = new AttributedString("parent", fg, Color.Black);
            // 0.2 cm converted to screen units, used as both the x and y offset of the label.
            float span = Screen.MainScreen.ScreenCM(0.2f);
            g.DrawTextAtAlignmentPoint(at, span, span);
        }
        internal IElement Child { get; set; }

        /// <summary>
        /// Passes 0.5 for all four nail fractions to place the child's measured size within
        /// internalSize. Child.Measured is read without a null check, so callers must make sure
        /// Child is set, as ArrangeChild does.
        /// </summary>
        public RectangleF ChildFrame(SizeF internalSize)
        {
            var cm = Child.Measured;
            var returnValue
                =
                internalSize.RectangleWithNail(
                    cm, 0.5f, 0.5f, 0.5f, 0.5f);
            return returnValue;
        }

        public void ArrangeChild(SizeF myInternalSize)
        {
            var c = Child;
            if (c != null)
            {
                var frame = ChildFrame(myInternalSize);
                c.Arrange(frame);
            }
        }

        /// <summary>
        /// Child must be assigned before ArrangeChild reads it, and the child must be measured
        /// before ChildFrame uses Measured.
        /// </summary>
        private void SetAndArrange(IElement child)
        {
            Child = child;
            var bounds = this.ContentBounds();
            child.Measure(bounds);
            ArrangeChild(bounds.Size);
        }
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            // Every layout pass recomputes the child's frame from ChildFrame, so an offset applied
            // by MoveNativeChildElement lasts only until the next arrange.
            ArrangeChild(internalSize);
        }

        public void AddNativeChildElement()
        {
            if (Child == null)
            {
                var child = new TextElement("child", FontGetter(), Color.Black);
                child.SetBackgroundColor(Color.Aqua);
                SetAndArrange(child);
                // Registered as a native child only after it has been measured and arranged.
                this.AddNativeChild(child);
            }
        }

        public void MoveNativeChildElement()
        {
            var c = Child;
            if (c != null)
            {
                var r = c.Arranged;
                // A fixed offset of 0.25 cm in x and 0.1 cm in y, so repeated calls add up: three
                // calls move the child 0.75 cm and 0.3 cm.
                var change = new PointF(Screen.MainScreen.ScreenCM(0.25f), Screen.MainScreen.ScreenCM(0.1f));
                c.TranslateArranged(change);
                c.Invalidate();
            }
        }

        public void RemoveNativeChildElement()
        {
            var c = Child;
            if (c != null)
            {
                this.RemoveNativeChild(c);
                // Cleared after removal, which lets the Add methods run again.
                Child = null;
            }
        }

        /// <summary>
        /// Yields either nothing or just the current child.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var c = Child;
            if (c != null)
            {
                yield return (c);
            }
        }

        public Func<CoreFont> FontGetter()
        {
            // The child font is size 2, compared with 1.2 for the parent's own label, and a new
            // delegate is returned on each call.
            Func<CoreFont> fg =
                () => CommonFonts.ProportionalFont(2);
            return fg;
        }

        private void SetupChildElement<TContent>(
            ChildedElement<TContent> child, bool grandchildPadding) where TContent : class, IElement
        {
            // Both wrapper and content get the same 0.3 cm proportional padding, but the content
            // only when grandchildPadding is true.
            var padding = ThicknessF.ProportionalThicknessCM(.3f);
            child.SetPadding(padding);
            var content = child.Child;
            if (grandchildPadding)
            {
                content.SetPadding(padding);
            }
            child.SetBackgroundColor(Color.Gold);
            content.SetBackgroundColor(Color.Aqua);
            // The strategy is set before SetAndArrange measures the wrapper.
            child.MeasureArrangeStrategy = FamilyMeasureStrategies1.Center;
            SetAndArrange(child);
            this.AddNativeChild(child);
        }

        public void AddNativeTree()
        {
            if (Child == null)
            {
                var fontGetter = FontGetter();
                var content = new TextElement("grandchild", fontGetter, Color.Black);
                var child = new ChildedElement<TextElement>(content);
                SetupChildElement(child, true);
            }
        }

        public void AddNativeButtonTree()
        {
            if (Child == null)
            {
                var fontGetter = FontGetter();
                var contentAt = new AttributedString("Move us", fontGetter, Color.Green);
                // The button's action moves the current Child, which is the wrapper around this
                // button.
                var content = new MeasuringButtonElement(contentAt,null, () => { MoveNativeChildElement(); });
                var child = new ChildedElement<ButtonElement>(content);
                child.SetBackgroundColor(Color.YellowGreen);
                SetupChildElement(child, false);
            }
        }
    }
}

/*
 * Acts as a green test element that draws "parent" near its top-left corner and holds at most one
 * child, centered and registered as a native child. Each Add method builds a child only when the
 * slot is empty: a plain text element, a padded container around text, or a container around a
 * button. It then sets the child, measures it against the content bounds, centers it and registers
 * it natively. Moving shifts the arranged child by a fixed offset and redraws it, and removing
 * unregisters it and empties the slot so another child can be added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Nailing;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public partial class AddNativeChildTestParentElement : Element
    {
        public AddNativeChildTestParentElement(IElement parent) : base(parent)
        {
            SetBackgroundColor(Color.Green);
        }

        public override void LocalDraw(GraphicsContext g)
        {

            Func<CommonFont> parentFontGetter = () =>
                CommonFonts.ProportionalFont(1.2f);
            // The previous attributed string is handed back to CreateOrUpdate and the result is
            // stored in the field, so each draw starts from the last one.
            var parentString = _AttributedParentString = AttributedStrings.CreateOrUpdate("parent", parentFontGetter, Color.Black, HorizontalAlignmentEnum.Left,
                VerticalAlignmentEnum.Top, _AttributedParentString);
            // The text starts 0.2 cm in from the left and top edges.
            float left = Screen.MainScreen.ScreenCM(0.2f);
            float top = Screen.MainScreen.ScreenCM(0.2f);
            g.DrawTextFromPoint(parentString, left, top);
        }

        private AttributedString _AttributedParentString;

        private IElement _Child;
        internal IElement Child
        {

            get
            {
                return _Child;
            }
            set
            {
                // Assigning the same child again does nothing, and a new non-null child is
                // reparented here; setting null only clears the field.
                if (_Child != value)
                {
                    _Child = value;
                    if (value != null)
                        value.SetParent(this);
                }
            }
        }

        /// <summary>
        /// This method computes the frame for the child element if it's nailed to the
        /// center of this element. 
        /// </summary>
        
        public RectangleF ChildFrame(SizeF internalSize)
        {
            // Needs a non-null Child. The nail values put the child's center on this element's
            // center; for example, a 200×100 area and a 60×20 child give the frame (70, 40, 60,
            // 20).
            SizeF childSize = Child.Measured;
            return internalSize.RectangleWithNail(childSize, .5f, .5f, .5f, .5f);
        }

        public void ArrangeChild(SizeF myInternalSize)
        {
            IElement child = Child;
            // With no child, arranging is a no-op, which keeps ChildFrame from reading a null
            // Child.
            if (child != null)
            {
                RectangleF childFrame = ChildFrame(myInternalSize);
                child.Arrange(childFrame);
            }
        }

        /// <summary> This method sets the child element, measures it and arranges it in the
        /// center of this element. </summary>
        private void SetAndArrange(IElement child)
        {
            Child = child;
            var contentBounds = this.ContentBounds();
            // Measuring must come before arranging, because ChildFrame reads the child's Measured
            // size.
            child.Measure(contentBounds);
            ArrangeChild(contentBounds.Size);
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            ArrangeChild(internalSize);
        }

        /// <summary>
        /// This button tells the parent to add a native child element. </summary>
        public void AddNativeChildElement()
        {
            if (Child == null)
            {
                TextElement childNative = new TextElement(this, "child", FontGetter(), 
                    Color.Black);
                childNative.SetBackgroundColor(Color.Aqua);
                SetAndArrange(childNative);
                // Registration comes after arranging, so the native child already has a frame when
                // it is added.
                this.AddNativeChild(childNative);
            }
        }

        /// <summary>
        /// This button tells the parent to move its native child element. </summary>
        public void MoveNativeChildElement()
        {
            IElement child = Child;
            if (child != null)
            {
                RectangleF arranged = child.Arranged;
                var move = new PointF(Screen.MainScreen.ScreenCM(0.25f), Screen.MainScreen.ScreenCM(0.1f));
                // The arranged frame moves 0.25 cm right and 0.1 cm down with no new layout; a
                // later layout pass calls ArrangeChild and re-centers it.
                child.TranslateArranged(move);
                child.Invalidate(Zenmerio.Common.Graphics.InvalidationType.Draw);
            }
        }

        /// <summary>
        /// This button tells the parent to remove its native child element.
        /// </summary>
        public void RemoveNativeChildElement()
        {
            IElement child = Child;
            if (child != null)
            {
                this.RemoveNativeChild(child, ErrorHandling.Exception, NativeElementUnregistrationHandling.TopLevelOnly);
                // Clearing the slot after removal lets the Add methods, which all need an empty
                // slot, run again.
                Child = null;
            }
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            IElement child = Child;
            // As an iterator, this yields nothing when the slot is empty and otherwise the one
            // child.
            if (child != null)
                yield return child;
        }

        public Func<CommonFont> FontGetter()
        {
            // Each call returns a new getter for a proportional font of size 2.
            return () => CommonFonts.ProportionalFont(2f);
        }

        private void SetupChildElement<TContent>(ChildedElement<TContent> child, bool grandchildPadding) where TContent : class, IElement
        {
            // The same 0.3 cm padding goes on the container and, when asked, on the element inside
            // it.
            ThicknessF padding = ThicknessF.ProportionalThicknessCM(0.3f);
            child.SetPadding(padding);
            TContent grandchild = child.Child;
            if (grandchildPadding)
                grandchild.SetPadding(padding);



            child.SetBackgroundColor(Color.Gold);
            grandchild.SetBackgroundColor(Color.Aqua);
            child.MeasureArrangeStrategy = FamilyMeasureStrategies1.TightlyWrappingCenter;
            // The container, not the grandchild, becomes this element's child and native child.
            SetAndArrange(child);
            this.AddNativeChild(child);
        }

        public void AddNativeTree()
        {
            if (Child == null)
            {
                Func<CommonFont> fontGetter = FontGetter();
                TextElement grandChild = new TextElement(null, "grandchild", fontGetter, Color.Black);
                ChildedElement<TextElement> child =
                    new ChildedElement<TextElement>(this, grandChild);
                SetupChildElement(child, true);
            }
        }

        public void AddNativeButtonTree()
        {
            if (Child == null)
            {
                var fontGetter = FontGetter();

                var childString = AttributedStrings.CreateOrUpdate("Move us", fontGetter, Color.Green, null);
                // The button's press action is MoveNativeChildElement, so tapping it shifts the
                // whole container it sits in.
                var button = ButtonElements.Measuring(null, childString, null, MoveNativeChildElement, null, null, null);
                var child = new ChildedElement<ButtonElement>(this, button);
                child.SetBackgroundColor(Color.YellowGreen);
                // Passing false leaves the button unpadded, so only the container gets padding.
                SetupChildElement(child, false);
            }
        }
    }


}

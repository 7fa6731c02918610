/*
 * Wraps one element so that it receives layout space reduced by a fixed inset on each side, and
 * reports its sizes with those insets added back. Layout, Arrange and Measure apply the insets to
 * the incoming rectangle or size before forwarding it. Measured and GetArranged add the insets
 * back, so a parent sees the padded box while the inner element works inside it. The remaining
 * members forward straight to the wrapped element, and GetPadding reports the insets.
 */
using System.Drawing;
using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public class ElementWithInsets : ILayout
    {
        public ElementWithInsets(IElement element, ThicknessF insets)
        {
            this.Element = element;
            Insets = insets;
        }

        public IElement Element { get; set; }

        public ThicknessF Insets { get; set; }

        public void Layout(RectangleF available)
        {
            var insets = Insets;
            // The insets are applied to the available rectangle before it reaches the element, so
            // the element is laid out inside the padding. Arrange does the same with the assigned
            // rectangle.
            var insetAvailable = available.Inset(insets);

            var element = Element;

            element.Layout(insetAvailable);
        }

        public void Arrange(RectangleF assigned)
        {
            var insets = Insets;
            var insetAssigned = assigned.Inset(insets);

            var element = Element;
            element.Arrange(insetAssigned);
        }

        public void Measure(SizeF available)
        {
            var element = Element;
            // LinearSize gives the insets' combined extent on each axis. Subtracting it means the
            // element measures against the room left inside the padding, and Measured adds the
            // same amounts back.
            var thicknessSizeF = Insets.LinearSize();
            var remainingSize = available.Minus(thicknessSizeF);
            element.Measure(remainingSize);
        }

        /// <summary>
        /// The element's measured size with the insets added back around it.
        /// </summary>
        public SizeF Measured
        {
            get
            {
                var measured = Element.Measured;
                var insets = Insets;
                // Example: an element measured at 100 x 20 with insets left 4, right 6, top 2 and
                // bottom 3 returns 110 x 25.
                return new SizeF(measured.Width + insets.Left + insets.Right, measured.Height + insets.Top + insets.Bottom);
            }
        }

        public bool HasLayout
        {
            get { return Element.HasLayout; }
        }

        public bool CanMeasure()
        {
            return Element.CanMeasure();
        }

        public bool CanArrange()
        {
            return Element.CanArrange();
        }

        /// <summary>
        /// The element's arranged frame grown back by the insets.
        /// </summary>
        public RectangleF GetArranged()
        {
            var arranged = Element.GetArranged();
            var insets = Insets;
            // The origin moves up and left by the left and top insets, while the size grows by
            // both sides. Example: an arranged frame (10, 10, 100, 20) with left 4, top 2, right 6
            // and bottom 3 becomes (6, 8, 110, 25).
            return new RectangleF(arranged.X - insets.Left, arranged.Y - insets.Top,
                arranged.Width + insets.Left + insets.Right, arranged.Height + insets.Top + insets.Bottom);
        }

        public void TranslateArranged(PointF dxy)
        {
            // Translation is forwarded unchanged, because moving the inner frame moves the padded
            // frame by the same offset.
            Element.TranslateArranged(dxy);
        }

        public void ClearLayout(bool includingWidthAndHeightProperties = true)
        {
            Element.ClearLayout(includingWidthAndHeightProperties);
        }

        public LinearMeasure ApplyUnadjustedWidthSettings(LinearMeasure proposedWidth)
        {
            return Element.ApplyUnadjustedWidthSettings(proposedWidth);
        }

        public LinearMeasure ApplyUnadjustedHeightSettings(LinearMeasure proposedHeight)
        {
            return Element.ApplyUnadjustedHeightSettings(proposedHeight);
        }

        /// <summary>
        /// The insets are this wrapper's padding.
        /// </summary>
        public ThicknessF GetPadding()
        {
            return Insets;
        }

        public override string ToString()
        {
            var debugName = ObjectNamer.NameForObject(this);

            var elementName = ObjectNamer.NameForObject(Element);

            var shortStringInsets = Insets.ToString();

            var result = debugName + " " + elementName + " " + shortStringInsets;
            return result;
        }
    }
}

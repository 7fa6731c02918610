using System.Drawing;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics.Native;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    /// <summary>
    /// Element whose content is offset by its padding: child frames, and drawing, are shifted by
    /// the left and top padding.
    /// </summary>
    public abstract class BorderedElement : Element, IBorderedElement
    {
        protected BorderedElement ()
            :base()
        {
        }

        public virtual ThicknessF Padding { get; set; }

        public override ThicknessF GetPadding()
        {
            return Padding;
        }



        /// <summary>
        /// Takes a frame in content coordinates and shifts it by (Padding.Left, Padding.Top) before
        /// arranging, unless the child is a default child, which AdjustChildFrames shifts later.
        /// </summary>
        protected void ArrangeChild(IElement child, RectangleF unadjustedChildFrame)
        {
            var dxy = this.DXY();
            var isDefaultChild = false;
            foreach (var defaultChild in GetDefaultChildren()) {
                if (defaultChild == child) {
                    isDefaultChild = true;
                }
            }
            var childFrame = isDefaultChild ? unadjustedChildFrame : unadjustedChildFrame.Plus(dxy);

            child.Arrange (childFrame);
        }




        /// <summary>
        /// Shifts already arranged default children by the padding offset; ArrangeChild leaves
        /// default children unshifted.
        /// </summary>
        protected override void AdjustChildFrames()
        {
            var dxy = this.DXY();

            var children = GetDefaultChildren();
            foreach (var child in children) {
                child.TranslateArranged (dxy);
            }
        }


        protected override void AdjustDrawingPosition (GraphicsContext g)
        {
            // Only left and top matter for the origin; right and bottom padding only shrink the
            // available content size.
            g.TranslateTransform ((float)Padding.Left, (float)Padding.Top);
        }





        public override void Draw (GraphicsContext g)
        {
            base.Draw (g);
        }
    }






    class ConcreteBorderedElement : BorderedElement
    {

        public ConcreteBorderedElement()
            :base()
        {
        }
    }
}

using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// A modal style determines how the modal should be positioned, and what background should be put behind it.
    /// </summary>
    public abstract class ModalStyle
    {
        /// <summary>
        /// Return <code>true</code> if this modal should be "dimmed" - that is, we should put around a semitransparent layer to emphasize it.
        /// </summary>
        public abstract bool Dimmed();

        /// <summary>
        /// Given the size of the window and the measured size of this modal, determines the frame into which this modal should be placed.
        /// </summary>
        public abstract RectangleF GetModalFrame(SizeF wrappingSize, IElement coreModal);
    }

    public class DimmedModalStyle : ModalStyle
    {
        public override bool Dimmed()
        {
            return true;
        }

        /// <summary>
        /// The modal fills the whole window.
        /// </summary>
        public override RectangleF GetModalFrame(SizeF wrappingSize, IElement coreModal)
        {
            return wrappingSize.ToRectangleF();
        }
    }

    public class MenuModalStyle : ModalStyle
    {
        public RectangleF FromRect { get; set; }

        public MenuModalStyle(RectangleF fromRect)
        {
            FromRect = fromRect;
        }

        public override bool Dimmed()
        {
            return false;
        }

        /// <summary>
        /// Places the menu in the largest window area that does not cover the tapped rect, centred
        /// on that rect's middle and clamped to fit.
        /// </summary>
        public override RectangleF GetModalFrame(SizeF wrappingSize, IElement coreModal)
        {
            var fromRect = FromRect;
            var available = wrappingSize.LargestRectNotContaining(fromRect);
            coreModal.Measure(available.Size);
            var measured = coreModal.Measured;
            var midX = fromRect.XMid();
            var midY = fromRect.YMid();
            var centeredX = midX - measured.Width / 2;
            var centeredY = midY - measured.Height / 2;
            // Example: for an area from x 0 to 300, a 100-wide menu and a tap centre at 280, the
            // centred x of 230 is cut to 200.
            var x = centeredX.RestrictToRange(available.X, available.Right - measured.Width);
            var y = centeredY.RestrictToRange(available.Y, available.Bottom - measured.Height);
            return new RectangleF(x, y, measured.Width, measured.Height);
        }
    }

    /// <summary>
    /// This class contains a number of factory methods for returning precreated modal styles, or creating new ones.
    /// </summary>
    public static class ModalStyles
    {
        /// <summary>
        /// A style in which the background is dimmed, and which the core modal element is centered over the window bounds.
        /// </summary>
        public static ModalStyle Dimmed { get; } = new DimmedModalStyle();

        /// <summary>
        /// A style in which the background is transparent (not obscured), and the modal is centered around the given rect, unless it doesn't fit, and then it is adjusted to fit inside the window bounds.
        /// </summary>
        public static ModalStyle Menu(RectangleF fromRect)
        {
            return new MenuModalStyle(fromRect);
        }
    }
}

/*
 * A do-nothing layout. Every measure, arrange, layout, translate and clear call is ignored, so
 * Measured stays a zero size and Arranged stays the NaN rectangle. The query methods give fixed
 * neutral answers: no padding, and width and height settings unchanged.
 */
using System.Diagnostics;
using System.Drawing;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Graphics
{
    public class DummyLayout : ILayout, IArrange, IGetArranged
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SizeF _Measured = default(SizeF);
        public SizeF Measured
        {
            get { return _Measured; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RectangleF _Arranged = RectangleFAdditions.NaN;
        public RectangleF Arranged
        {
            get { return _Arranged; }
        }

        /// <summary>
        /// Returns the NaN rectangle directly rather than reading _Arranged; both hold the same
        /// value because nothing ever assigns the field.
        /// </summary>
        public RectangleF GetArranged()
        {
            return RectangleFAdditions.NaN;
        }

        public void Layout(RectangleF available)
        {
        }

        public void Arrange(RectangleF assigned)
        {
        }

        public void Measure(SizeF available)
        {
        }

        /// <summary>
        /// Reports no layout even though CanMeasure and CanArrange return true: those calls are
        /// accepted but leave nothing behind.
        /// </summary>
        public bool HasLayout
        {
            get { return false; }
        }

        public bool CanMeasure()
        {
            return true;
        }

        public bool CanArrange()
        {
            return true;
        }

        public void TranslateArranged(PointF dxy)
        {
        }

        public void ClearLayout(bool includingWidthAndHeightProperties = true)
        {
        }

        /// <summary>
        /// The proposed width, and below the proposed height, come back unchanged, so callers see
        /// no adjustment.
        /// </summary>
        public LinearMeasure ApplyUnadjustedWidthSettings(LinearMeasure proposedWidth)
        {
            return proposedWidth;
        }

        public LinearMeasure ApplyUnadjustedHeightSettings(LinearMeasure proposedHeight)
        {
            return proposedHeight;
        }

        public ThicknessF GetPadding()
        {
            return ThicknessF.Zero;
        }
    }
}

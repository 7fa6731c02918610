/*
 * Maps coordinates axis by axis, x to DX + KX·x and y to DY + KY·y, and applies that map to
 * points, sizes, rectangles, lines, thicknesses and the font of an attributed string. Compose
 * chains two maps into one, and Reset and the defaults give the identity.
 */
using System.Drawing;

namespace Zenmerio.Common.Maths {
    using System;

    public class ScaledTranslation : IReset
    {
        public float KX { get; set; } = 1f;
        public float KY { get; set; } = 1f;
        public float DX { get; set;  }= 0f;
        public float DY { get; set;  }= 0f;

        /// <summary>
        /// Applying first then second gives e(ax + c) + g, so the scales multiply and the first
        /// offset is scaled by the second's factor: scale 2 shift 1, then scale 3 shift 5, yields x
        /// to 6x + 8.
        /// </summary>
        public static ScaledTranslation Compose(ScaledTranslation applyFirst, ScaledTranslation applySecond) {
            var a = applyFirst.KX;
            var b = applyFirst.KY;
            var c = applyFirst.DX;
            var d = applyFirst.DY;
            var e = applySecond.KX;
            var f = applySecond.KY;
            var g = applySecond.DX;
            var h = applySecond.DY;
            var kX = a*e;
            var kY = b*f;
            var dX = c*e+g;
            var dY = d*f+h;
            var result = new ScaledTranslation( dx: dX, dy: dY, xScale: kX, yScale: kY);
            return result;
        }

        public void Reset() {
            KX = 1;
            KY = 1;
            DX = 0;
            DY = 0;
        }

        public ScaledTranslation(float dx = 0, float dy=0, float xScale = 1, float yScale = 1)
        {
            Set(dx, dy, xScale, yScale);
        }

        public void Set(float dx = 0, float dy = 0, float xScale = 1, float yScale = 1)
        {
            DX = dx;
            DY = dy;
            KX = xScale;
            KY = yScale;
        }


        public float TransformX(float x) {
            return DX + x * KX;
        }

        public float TransformY(float y) {
            return DY + y*KY;
        }

        /// <summary>
        /// Widths keep KX's sign, while heights use the magnitude of KY, so a flipped y axis still
        /// gives non-negative heights.
        /// </summary>
        public float TransformWidth(float a) {
            return KX*a;
        }

        public float TransformHeight(float a) {
            return Math.Abs(KY)*a;
        }

        public PointF Transform(PointF p) {
           return new PointF(TransformX(p.X), TransformY(p.Y));
        }

        public SizeF Transform(SizeF s) {
            return new SizeF(TransformWidth(s.Width), TransformHeight(s.Height));
        }

        /// <summary>
        /// The location is mapped as a point and the size as a size.
        /// </summary>
        public RectangleF Transform(RectangleF rect) {
            var result = new RectangleF(Transform(rect.Location), Transform(rect.Size));
            return result;
        }

        public LineF Transform(LineF line) {
            return new LineF(Transform(line.Point1), Transform(line.Point2));
        }

        public ThicknessF Transform(ThicknessF thickness) {
                var result = new ThicknessF(left: TransformWidth((float)thickness.Left),
                                            top: TransformHeight((float)thickness.Top),
                                            right: TransformWidth((float)thickness.Right),
                                            bottom: TransformHeight((float)thickness.Bottom));
                // A negative KY flips the y axis, so the original top edge becomes the bottom and
                // the two are swapped.
                if (KY < 0) {
                    var t = result.Top;
                    result.Top = result.Bottom;
                    result.Bottom =t;
                }
                return result;
        }

        /// <summary>
        /// Only KX scales the font, and at a scale of 1 the same instance comes back. The font is
        /// read once here, and the copy's getter scales that captured font on every call.
        /// </summary>
        public IAttributedString Transform(IAttributedString aString) {
            var scale = KX;
            IAttributedString result;
            if (scale == 1) {
                result = aString;
            }
            else {
                result = new AttributedString(aString);
                var font = aString.GetFont(true);
                result.FontGetter = () => font.Times(scale, float.MinValue);
            }
            return result;
        }

        /// <summary>
        /// Lists DX, DY, KX and KY, the constructor's parameter order.
        /// </summary>
        public override string ToString() {
            var result = DX+ @" " + DY + @" " + KX + @" " + KY;
            return result;
        }
    }
}

using Android.Graphics;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Droid {
    public static class PaintAdditions {
        /// <summary>
        /// Sets the paint's color and font from the attributed string.
        /// </summary>
        public static void PrepareToDraw(this Android.Graphics.Paint paint, IAttributedString attributedString)
        {
            var color = attributedString.GetTextColor();

            paint.SetARGB(color.A, color.R, color.G, color.B);

            paint.SetFont(attributedString.GetFont(true));

        }

        /// <summary>
        /// Sets the bold or the default typeface, so a reused paint takes the font's weight.
        /// </summary>
        public static void SetFont(this Paint paint, CoreFont font) {
            paint.TextSize = font.GetPointSize();
            paint.SetTypeface(font.GetBold() ? Typeface.DefaultBold : Typeface.Default);
        }

        /// <summary>
        /// Multiply sets only the color, the same as Normal. Only Screen sets a color filter; other
        /// modes clear any earlier filter on the paint.
        /// </summary>
        public static void SetCoreBlendMode(this Paint p, BlendMode mode, global::Android.Graphics.Color color) {
            p.SetColorFilter(null);
            switch (mode)
            {
                case BlendMode.Normal:
                default:
                    p.Color = color;
                    break;
                case BlendMode.Multiply:
                    p.Color = color;
                    break;
                case BlendMode.Screen:
                    var filter = new PorterDuffColorFilter(color, PorterDuff.Mode.Screen);
                    p.Color = color;
                    p.SetColorFilter(filter);
                    break;
            }
        }

    }
}

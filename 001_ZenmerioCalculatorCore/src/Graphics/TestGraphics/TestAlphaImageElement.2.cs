/*
 * Draws an alpha-channel image test: five copies of the same bitmap, one untinted and four tinted
 * red, green, blue and black. Each tinted copy is framed by a rectangle in its tint color. The
 * image version is chosen for one fifth of the arranged width, and that version's size fixes the
 * layout. The untinted copy sits two image widths to the right at the top, and the tinted copies
 * stack down the left edge with a 0.2 cm gap between them.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
    public class TestAlphaImageElement : BorderedElement
    {
        public TestAlphaImageElement()
        {
        }
        public override ThicknessF GetPadding()
        {
            ThicknessF result = ThicknessF.ProportionalThicknessCM(.3f);
            return result;
        }

        public override Color GetBackgroundColor()
        {
            Color result = Color.FromArgb(255, 220, 220, 220);
            return result;
        }

        /// <summary>
        /// With a tint, a rectangle two units outside rect is stroked 4 wide before the bitmap, so
        /// the image covers its inner part. With null, only the nine-patch bitmap is drawn.
        /// </summary>
        void DrawRectAndBitmap(GraphicsContext g, string bitmapPath, RectangleF rect, ThicknessF nonStretch, Color? colorizeColor)
        {
            if (colorizeColor.HasValue)
            {
                var frame = rect.Inset(-2);

                g.DrawRectangle(frame, colorizeColor.Value, 4); // draw this first, so it's beneath the image
                g.DrawPath();
            }

            PlatformDrawNinePatchBitmap(g, bitmapPath, rect, nonStretch, colorizeColor);

        }

        public override void LocalDraw(GraphicsContext g)
        {
            string path = TestResourcePaths.AlphaImage;

            // The cast applies before the division, so an arranged width of 503.7 becomes 503, and
            // 503 / 5 gives 100.
            int roundedWidth = (int)this.Arranged.Width / 5;

            ResourceProvider rp = AppType.ResourceProvider;
            ImageVersion css = rp.SelectImageVersion(path, roundedWidth);
            SizeF cssSize = css.Size;

            // The first copy sits at x = 2 × image width, y = 0. For example, a 100×80 version
            // gives the rectangle (200, 0, 100, 80).
            var first = cssSize.ToRectangleF().Plus(new PointF(2 * cssSize.Width, 0));
            var second = cssSize.ToRectangleF();

            float leading = Screen.MainScreen.ScreenCM(.2f);

            // Each following copy moves down by the image height plus the 0.2 cm gap. For example,
            // with an 80-high image and a 20-unit gap, second, third, fourth and fifth start at y
            // = 0, 100, 200 and 300.
            PointF offset = new PointF(0, cssSize.Height + leading);

            var third = second.Plus(offset);
            var fourth = third.Plus(offset);
            var fifth = fourth.Plus(offset);

            DrawRectAndBitmap(g, path, first, ThicknessF.Zero, null);
            DrawRectAndBitmap(g, path, second, ThicknessF.Zero, Color.Red);
            DrawRectAndBitmap(g, path, third, ThicknessF.Zero, Color.Green);
            DrawRectAndBitmap(g, path, fourth, ThicknessF.Zero, Color.Blue);
            DrawRectAndBitmap(g, path, fifth, ThicknessF.Zero, Color.Black);
        }
    }
}

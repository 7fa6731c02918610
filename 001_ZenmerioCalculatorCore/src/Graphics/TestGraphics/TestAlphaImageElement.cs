/*
 * Draws one alpha image five times on a light grey bordered panel with a 0.3 cm proportional
 * padding. One uncoloured copy sits off to the right. Four copies stacked in a column each get a
 * red, green, blue or black frame, and that same colour is passed to the nine-patch bitmap draw.
 */
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Resources;


namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
  public class TestAlphaImageElement : BorderedElement
  {
    public TestAlphaImageElement(IElement parent) : base (parent)
    {
    }

    public override ThicknessF GetPadding()
    {
      return ThicknessF.ProportionalThicknessCM(0.3f);
    }

    public override Color GetBackgroundColor()
    {
      return Color.FromArgb(255, 220, 220, 220);
    }

    /// <summary>
    /// With a colour, a 4-wide outline of the rectangle inset by -2 is drawn and pathed before the
    /// bitmap, so the frame is painted first and the image is drawn over it. With null, only the
    /// bitmap is drawn.
    /// </summary>
    private void DrawRectAndBitmap(GraphicsContext g,
        string bitmapPath,
        RectangleF rect,
        ThicknessF nonStretch,
        Color? colorizeColor)
    {
      if (colorizeColor.HasValue)
      {
        g.DrawRectangle(rect.Inset(-2), colorizeColor.Value, 4);
        g.DrawPath();
      }

      PlatformDrawNinePatchBitmap(g, bitmapPath, rect, nonStretch, colorizeColor);
    }

    public override void LocalDraw(GraphicsContext g)
    {
      string bitmapPath = TestResourcePaths.AlphaImage;

      // The cast applies before the integer division, so an arranged width of 503.7 gives 503 / 5
      // = 100 as the widest image version allowed.
      int maxWidth = (int)Arranged.Width / 5;
      SizeF bitmapSize = AppType.ResourceProvider.SelectImageVersion(
          bitmapPath, maxWidth, this).Size;

      // The uncoloured copy is shifted right by two image widths, leaving one image width of space
      // beside the column at x = 0.
      RectangleF rect1 = bitmapSize.ToRectangleF().Plus(new PointF(2 * bitmapSize.Width, 0));
      RectangleF rect2 = bitmapSize.ToRectangleF();

      float yBreak = Screen.MainScreen.ScreenCM(0.2f);

      // Each step down the column is one image height plus a 0.2 cm gap, so a 100-high image with
      // a 20-unit gap puts the coloured copies at y = 0, 120, 240 and 360.
      PointF offset = new PointF(0, bitmapSize.Height + yBreak);
      RectangleF rect3 = rect2.Plus(offset);
      RectangleF rect4 = rect3.Plus(offset);
      RectangleF rect5 = rect4.Plus(offset);

      DrawRectAndBitmap(g, bitmapPath, rect1, ThicknessF.Zero, (Color?)null);
      DrawRectAndBitmap(g, bitmapPath, rect2, ThicknessF.Zero, Color.Red);
      DrawRectAndBitmap(g, bitmapPath, rect3, ThicknessF.Zero, Color.Green);
      DrawRectAndBitmap(g, bitmapPath, rect4, ThicknessF.Zero, Color.Blue);
      DrawRectAndBitmap(g, bitmapPath, rect5, ThicknessF.Zero, Color.Black);
    }
  }

}

/*
 * Draws the stop-sign bitmap into rectangles of different sizes and aspect ratios on a grey
 * background. All sizes are derived from a sixth of the shorter internal side, and the drawing
 * adds one plain bitmap draw and a centred caption. The stop-sign path is also yielded as this
 * element's bitmap path, and bitmaps are loaded in the constructor, before any drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{

  internal class TestNinePatchElement : Element
  {
    public TestNinePatchElement(IElement parent) : base (parent)
    {
      LoadBitmaps();
    }

    public override Color GetBackgroundColor()
    {
      return Color.FromArgb(200, 200, 200);
    }

    protected override IEnumerable<string> DoGetBitmapPaths()
    {
      yield return TestResourcePaths.StopSign;
    }

    public override void LocalDraw(GraphicsContext g)
    {
      float w = (float)this.InternalArrangedWidth();
      float h = (float)this.InternalArrangedHeight();

      float s = Math.Min(w, h);

      // For example, a 600x420 area gives delta = 70 and delta2 = 30. The images then fill a 6x5
      // grid of 70-unit cells and the caption starts at y = 350.
      float delta = (s / 6).RoundToFloat();
      float delta2 = (s / 14).RoundToFloat();

      string bitmapPath = TestResourcePaths.StopSign;

      PlatformDrawNinePatchBitmap(g, bitmapPath, new RectangleF(0, 0, delta, delta),
          ThicknessF.Zero, (Color?)null);
      PlatformDrawNinePatchBitmap(g, bitmapPath, new RectangleF(delta, 0, 2 * delta, 2 * delta),
          ThicknessF.Zero, (Color?)null);
      // Only this copy passes a nonzero non-stretch thickness, delta2 on every side. The two below
      // pass zero thickness with a tall and a wide rectangle.
      PlatformDrawNinePatchBitmap(g, bitmapPath, new RectangleF(3 * delta, 0, 3 * delta, 3 * delta),
          new ThicknessF(delta2), (Color?)null);
      PlatformDrawNinePatchBitmap(g, bitmapPath, new RectangleF(0, 3 * delta, delta, 2 * delta),
          ThicknessF.Zero, (Color?)null);
      PlatformDrawNinePatchBitmap(g, bitmapPath, new RectangleF(delta, 3 * delta, 2 * delta, delta),
          ThicknessF.Zero, (Color?)null);
      // This copy is drawn as a plain bitmap at (3·delta, 3·delta) with a MaxHeight(300) version
      // finder instead of as a nine-patch.
      PlatformDrawBitmap(g, bitmapPath, 3 * delta, 3 * delta, 0, 0, ImageVersionErrorFinders.MaxHeight(300), true);

      var descText = new AttributedString(
          "The shape of the top-right image depends on your window's pixel dimensions.",
          () => CommonFonts.ProportionalFont(1.2f, Single.NaN, true, false, false),
          Color.Black, HorizontalAlignmentEnum.Center, VerticalAlignmentEnum.Top);
      // The caption starts at y = 5·delta, where the second row of images ends, and spans the full
      // 6·delta width.
      g.DrawTextFromPoint(descText, 0, 5 * delta, 6 * delta);
    }

  }

}

/*
 * Draws a grid on an aqua background, then four shapes centred at a quarter and three quarters of
 * the arranged width and height. The shapes are an outlined circle, a ring built from two filled
 * circles, an outlined square, and a square frame built from two filled rectangles. Small red dots
 * mark the two upper centres.
 */
using System;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
  public class TestDrawingContentElement : Element
  {
    public TestDrawingContentElement(IElement parent) : base(parent)
    {
      SetBackgroundColor(Color.Aqua);
    }

    public override void LocalDraw(GraphicsContext g)
    {
      g.DrawGrid(this);
      float width = this.Arranged.Width;
      float p0x = (width / 4).RoundToFloat();
      float p1x = (3 * width / 4).RoundToFloat();
      float height = this.Arranged.Height;
      float p0y = (height / 4).RoundToFloat();
      float p1y = (3 * height / 4).RoundToFloat();
      // The radius is a quarter of the smaller gap between centres. For example, 480x240 gives
      // centres at x 120/360 and y 60/180, s = 120, radius 30 and stroke width 3.
      float s = Math.Min(p1x - p0x, p1y - p0y);
      var radius = (s / 4).RoundToFloat();
      float strokeWidth = (radius / 10).RoundToInt();
      g.SetStrokeWidth(strokeWidth);

      var purple = Color.Purple;

      g.DrawCircle(p0x, p0y, radius, Color.Red);
      // The ring is a red disc of radius plus half a stroke, covered by a background-coloured disc
      // of radius minus half a stroke, so it matches the outlined circle's stroke.
      g.DrawFilledCircle(p1x, p0y, radius + strokeWidth / 2, Color.Red);
      var backgroundColor = this.GetBackgroundColor();
      g.DrawFilledCircle(p1x, p0y, radius - strokeWidth / 2, backgroundColor);

      var r0 = new RectangleF(p0x - radius, p1y - radius, 2 * radius, 2 * radius);
      g.DrawRectangle(r0, purple, strokeWidth);
      // The frame likewise fills a square half a stroke larger than the outlined one, then refills
      // its inside, inset by the stroke width, with the background colour.
      var rprime = radius + strokeWidth / 2;
      var r1 = new RectangleF(p1x - rprime, p1y - rprime, 2 * rprime, 2 * rprime);
      g.DrawFilledRectangleSetsStrokeWidth(r1, purple);
      var r2 = r1.Inset(strokeWidth);
      g.DrawFilledRectangleSetsStrokeWidth(r2, backgroundColor);

      float fingerRadius = Screen.MainScreen.ScreenCM(0.15f);

      g.DrawFilledCircle(p1x, p0y, fingerRadius, Color.Red);
      g.DrawFilledCircle(p0x, p0y, fingerRadius, Color.Red);
    }

  }

}

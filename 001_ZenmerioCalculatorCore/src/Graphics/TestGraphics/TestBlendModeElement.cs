/*
 * Draws three half-transparent red diagonal lines side by side, under source-atop, multiply and
 * xor blending. The xor line crosses a filled black square so its effect over existing pixels
 * shows.
 */
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;


namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
  internal class TestBlendModeElement : Element
  {
    public TestBlendModeElement(IElement parent) : base(parent)
    {
    }

    public override void LocalDraw(GraphicsContext g)
    { 
      g.SetStrokeWidth(4);
      g.SetBlendMode(BlendMode.SourceAtop);
      // Each cell is a third of the shorter content side, so a 300x450 area gives 100-wide cells.
      float size = this.ContentBounds().Size.MinSide() / 3;
      var color = Color.FromArgb(128, Color.Red);
      g.DrawLine(0, 0, size, size, color);
      g.SetBlendMode(BlendMode.Multiply);
      g.DrawLine(size, 0, 2 * size, size, color);

      var squareRect = new RectangleF(2 * size, 0, size, size);
      g.DrawAndFillRectangle(squareRect, 4, Color.Black, Color.Black);

      // The square above is drawn while multiply is still set. Xor is switched on only after it,
      // so the third line blends against the black square.
      g.SetBlendMode(BlendMode.Xor);
      g.DrawLine(2 * size, 0, 3 * size, size, color);
    }
  }

}

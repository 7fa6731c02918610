using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Splat;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
  /// <summary>
  /// Wraps another surface and adds a translation (dx, dy) to every coordinate. Text is shifted
  /// only when TransformText is set.
  /// </summary>
  public class TransformingGraphicsContext : GraphicsContext
  {
    public TransformingGraphicsContext(GraphicsContext InnerContext, bool transformText)
    {
      this.InnerContext = InnerContext;
      TransformText = transformText;
    }

    public bool TransformText { get; set; }

    public GraphicsContext InnerContext { get; set; }
    public float dx { get; set; }
    public float dy { get; set; }

    public override void SetBlendMode(BlendMode mode)
    {
      InnerContext.SetBlendMode(mode);
    }

    public PointF Delta
    {
      get { return new PointF(dx, dy); }
    }

    public float TextDX
    {
        get
        {
          if (TransformText)  { return dx; }
          return 0;
        }
    }

    public float TextDY
    {
      get
      {
        if (TransformText) { return dy; }
        return 0;
      }
    }


      public override void DrawEllipseInRect(RectangleF rect, Color color)
      {
      var delta = Delta;
        // Only the rectangle is translated; its size stays the same.
        var r2 = rect.Plus(delta);
        InnerContext.DrawEllipseInRect(r2, color);
      }

      public override void DrawLine (float x1, float y1, float x2, float y2)
    {
      InnerContext.DrawLine(x1 + dx, y1 + dy, x2 + dx, y2 + dy);
    }


    public override void MoveTo(float x, float y)
    {
        InnerContext.MoveTo(x + dx, y + dy);
    }

    public override void LineTo(float x, float y)
    {
        InnerContext.LineTo(x + dx, y + dy);
    }

    /// <summary>
    /// The translated point is rotated by -radians, so the inner surface can rotate its frame by
    /// +radians and end with the text at the shifted spot.
    /// </summary>
    public override void DrawRotatedText(AttributedString attributedText, float x, float y, double radians, float? maxWidth)
    {
      var t = Delta;
      var p = new PointF(x, y);
      var p2 = t.Plus(p);
      var p3 = p2.Rotate(-radians);
      InnerContext.DrawRotatedText(attributedText, p3.X, p3.Y, radians, maxWidth);
    }


    public override void DrawPath()
    {
      InnerContext.DrawPath();
    }

    public override void DrawTextImplementation(AttributedString attributedString, float x, float y, float? maxWidth = null)
    {
      var htf = TextDX;
      var vtf = TextDY;
      InnerContext.DrawTextImplementation(attributedString, x + htf, y + vtf, maxWidth);
    }



    public override void SetColor(Color color)
    {
      InnerContext.SetColor(color);
    }

    public override void DrawBitmap(IBitmap bitmap, float x, float y)
    {
      InnerContext.DrawBitmap(bitmap, x+dx, y+dy);
    }

    /// <summary>
    /// Replaces the offset instead of adding to it, so calls do not accumulate.
    /// </summary>
    public override void TranslateTransform(float x, float y)

    {
      dx = x;
      dy = y;
    }

    public override void DrawFilledCircle(float x, float y, float radius, Color color)
    {
      InnerContext.DrawFilledCircle(x+dx, y+dy, radius, color);
    }

    public override void DrawCircle(float x, float y, float radius, Color color)
    {
      InnerContext.DrawCircle(x+dx, y+dy, radius, color);
    }

    public override void DrawNinePatchBitmap(IBitmap bitmap, float x, float y, ThicknessF nonStretchThickness, SizeF requestedSize, Color? colorForAlphaImages)
    {
      InnerContext.DrawNinePatchBitmap(bitmap, x + dx, y + dy, nonStretchThickness, requestedSize, colorForAlphaImages);
    }

    public override void SetStrokeWidth(float width)
    {
      InnerContext.SetStrokeWidth(width);
    }

    /// <summary>
    /// Neither the vector nor inRect is translated, unlike the other drawing calls.
    /// </summary>
    public override void DrawLinearGradient(Color startColor, Color endColor, PointF vector, RectangleF inRect)
    {
      InnerContext.DrawLinearGradient(startColor, endColor, vector, inRect);
    }
  }
}

using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Splat;
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics
{
  /// <summary>
  /// Wraps another surface and maps every coordinate through Transform (a translation dx, dy and
  /// a scale). Text is shifted only when TransformText is set. ComposeTransform saves the current
  /// transform and PopTransform restores it.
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
    public ScaledTranslation Transform { get; private set; } = new ScaledTranslation();
    Stack<ScaledTranslation> _SavedTransforms = new Stack<ScaledTranslation>();
    public float dx { get { return Transform.DX; } set { Transform.DX = value; } }
    public float dy { get { return Transform.DY; } set { Transform.DY = value; } }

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
        var r2 = Transform.Transform(rect);
        InnerContext.DrawEllipseInRect(r2, color);
      }

      public override void DrawLine (float x1, float y1, float x2, float y2)
    {
      InnerContext.DrawLine(Transform.TransformX(x1), Transform.TransformY(y1), Transform.TransformX(x2), Transform.TransformY(y2));
    }


    public override void MoveTo(float x, float y)
    {
        InnerContext.MoveTo(Transform.TransformX(x), Transform.TransformY(y));
    }

    public override void LineTo(float x, float y)
    {
        InnerContext.LineTo(Transform.TransformX(x), Transform.TransformY(y));
    }

    /// <summary>
    /// The translated point is rotated by -radians, so the inner surface can rotate its frame by
    /// +radians and end with the text at the shifted spot.
    /// </summary>
    public override void DrawRotatedText(IAttributedString attributedText, float x, float y, double radians, float maxWidth = float.NaN)
    {
      var p = new PointF(x, y);
      var p2 = Transform.Transform(p);
      var p3 = new PointD(p2.X, p2.Y).Rotate(-radians);
      InnerContext.DrawRotatedText(Transform.Transform(attributedText), (float)p3.X, (float)p3.Y, radians, Transform.TransformWidth(maxWidth));
    }


    public override void DrawPath()
    {
      InnerContext.DrawPath();
    }

    /// <summary>
    /// The point is scaled always, but moved by the offset only when TransformText is set.
    /// </summary>
    public override void DrawTextAtPoint(IAttributedString attributedString, PointF point, float maxWidth = float.NaN)
    {
      var htf = TextDX;
      var vtf = TextDY;
      var scaled = new PointF(point.X * Transform.KX + htf, point.Y * Transform.KY + vtf);
      InnerContext.DrawTextAtPoint(Transform.Transform(attributedString), scaled, Transform.TransformWidth(maxWidth));
    }



    public override void SetColor(Color color)
    {
      InnerContext.SetColor(color);
    }

    public override void DrawBitmap(IBitmap bitmap, float x, float y)
    {
      InnerContext.DrawBitmap(bitmap, Transform.TransformX(x), Transform.TransformY(y));
    }

    /// <summary>
    /// The bitmap's transform (rows x' and y' over x, y, 1, about baseRect's centre) is followed by
    /// this context's own scale and offset.
    /// </summary>
    public override void DrawBitmapWithTransform(IBitmap bitmap, RectangleF baseRect, MathNet.Numerics.LinearAlgebra.Matrix<double> transform)
    {
      var t = transform.Clone();
      double x0 = Transform.TransformX(0), y0 = Transform.TransformY(0);
      double sx = Transform.TransformX(1) - x0, sy = Transform.TransformY(1) - y0;
      for (int c = 0; c < t.ColumnCount; c++)
      {
        t[0, c] *= sx;
        t[1, c] *= sy;
      }
      t[0, t.ColumnCount - 1] += x0 + (sx - 1) * (baseRect.Left + baseRect.Width / 2);
      t[1, t.ColumnCount - 1] += y0 + (sy - 1) * (baseRect.Top + baseRect.Height / 2);
      InnerContext.DrawBitmapWithTransform(bitmap, baseRect, t);
    }

    /// <summary>
    /// Replaces the offset instead of adding to it, so calls do not accumulate.
    /// </summary>
    public override void SetTransform(float x, float y)

    {
      dx = x;
      dy = y;
    }

    /// <summary>
    /// Replaces offset and scale together.
    /// </summary>
    public void SetTransform(float x, float y, float xScale, float yScale)
    {
      Transform.Set(x, y, xScale, yScale);
    }

    /// <summary>
    /// Back to the identity, with no saved transforms left to pop.
    /// </summary>
    public void ResetTransform()
    {
      Transform.Reset();
      _SavedTransforms.Clear();
    }

    /// <summary>
    /// Saves the current transform, then applies the given one first and the current one after,
    /// so the new coordinates are local to the current ones.
    /// </summary>
    public override void ComposeTransform(ScaledTranslation transform)
    {
      _SavedTransforms.Push(Transform);
      Transform = ScaledTranslation.Compose(transform, Transform);
    }

    /// <summary>
    /// Restores the transform saved by the last ComposeTransform; with none saved it does nothing.
    /// </summary>
    public override void PopTransform()
    {
      if (_SavedTransforms.Count > 0)
        Transform = _SavedTransforms.Pop();
    }

    /// <summary>
    /// Draws the element at its arranged place (offset by origin), then its children of the given
    /// types inside it, each in its parent's coordinates. Hidden elements and their children are
    /// skipped.
    /// </summary>
    public void RecursiveDraw(IElement element, PointF origin = default(PointF), ElementChildTypes childTypes = ElementChildTypes.Default)
    {
      if (element.GetIsHidden())
        return;
      var arranged = element.GetArranged();
      ComposeTransform(origin.X + arranged.X, origin.Y + arranged.Y);
      element.Draw(this);
      foreach (var child in element.GetChildren(childTypes))
        RecursiveDraw(child, default(PointF), childTypes);
      PopTransform();
    }

    public override void SaveState()
    {
      InnerContext.SaveState();
    }

    public override void RestoreState()
    {
      InnerContext.RestoreState();
    }

    public override void DrawFilledCircle(float x, float y, float radius, Color color)
    {
      InnerContext.DrawFilledCircle(Transform.TransformX(x), Transform.TransformY(y), Transform.TransformWidth(radius), color);
    }

    public override void DrawCircle(float x, float y, float radius, Color color)
    {
      InnerContext.DrawCircle(Transform.TransformX(x), Transform.TransformY(y), Transform.TransformWidth(radius), color);
    }

    public override void DrawNinePatchBitmap(IBitmap bitmap, float x, float y, ThicknessF nonStretchThickness, SizeF requestedSize, Color? colorForAlphaImages)
    {
      InnerContext.DrawNinePatchBitmap(bitmap, Transform.TransformX(x), Transform.TransformY(y), nonStretchThickness, Transform.Transform(requestedSize), colorForAlphaImages);
    }

    public override void SetStrokeWidth(float width)
    {
      InnerContext.SetStrokeWidth(width);
    }

    public override void DrawLinearGradient(Color startColor, Color endColor, PointF startPoint, PointF endPoint, RectangleF inRect)
    {
      InnerContext.DrawLinearGradient(startColor, endColor, Transform.Transform(startPoint), Transform.Transform(endPoint), Transform.Transform(inRect));
    }
  }
}

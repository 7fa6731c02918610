/*
 * Abstract drawing surface whose subclasses supply every primitive: lines, paths, text, bitmaps,
 * circles, gradients, transforms and blend modes. Paths are built with MoveTo and LineTo, then
 * stroked by DrawPath. The plain DrawLine takes no colour, so colour comes from an earlier
 * SetColor, which the colour-taking overloads in GraphicsContextAdditions call first. ToString
 * names the instance through ObjectNamer.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Splat;

namespace Zenmerio.Calculator.Core.Graphics
{
  public abstract class GraphicsContext
  {
    public abstract void DrawLinearGradient(Color startColor,Color endColor,PointF vector,RectangleF inRect);
    /// <summary>
    /// The colour-taking overloads in GraphicsContextAdditions call SetColor and then this.
    /// </summary>
    public abstract void DrawLine (float x1, float y1, float x2, float y2);
    public abstract void MoveTo(float x, float y);
    public abstract void LineTo(float x, float y);
    public abstract void DrawPath();
    public abstract void DrawTextImplementation(AttributedString attributedString, float x, float y,float? maxWidth = null);
    public abstract void SetColor(Color color);
    public abstract void DrawBitmap(IBitmap bitmap, float x, float y);
    public abstract void TranslateTransform(float x, float y);
    public abstract void DrawFilledCircle(float x, float y, float radius, Color color);
    public abstract void DrawCircle(float x, float y, float radius, Color color);
    public abstract void DrawEllipseInRect(RectangleF rect, Color color);
    public abstract void DrawNinePatchBitmap(IBitmap bitmap, float x, float y, ThicknessF nonStretchThickness, SizeF requestedSize, Color? colorForAlphImages);
    public abstract void SetStrokeWidth(float width);
    public abstract void DrawRotatedText(AttributedString attributedText,float x,float y,double radians,float? maxWidth = null);
    public abstract void SetBlendMode(BlendMode mode);

    public override string ToString()
    {
      var name = ObjectNamer.NameForObject(this);
      return name;
    }
  }
}

/*
 * Extension methods that give GraphicsContext point, line and rectangle overloads by unpacking
 * them into its float primitives. Text measurement ignores the context and asks the shared
 * Settings.TS sizing. DrawText turns an alignment and the measured box and ascent into an offset
 * before calling DrawTextImplementation. Rectangles are drawn as lines whose stroke width is set
 * along the way and left set afterwards.
 */
using Zenmerio.Common;
using System;
using System.Drawing;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Splat;

namespace Zenmerio.Calculator.Core.Graphics
{
  public static class GraphicsContextAdditions
  {
    public static void DrawBitmap (this GraphicsContext context, IBitmap bitmap, PointF point)
    {
      var x = point.X;
      var y = point.Y;
      context.DrawBitmap(bitmap, x, y);
    }

    public static void DrawText(this GraphicsContext context, AttributedString text, PointF point, float? maxWidth = null)
    {
      context.DrawTextImplementation(text, point.X, point.Y, maxWidth);
    }

    /// <summary>
    /// Ascent, Descent and the Bounding methods below never touch the context, so every surface
    /// gets the same measurements.
    /// </summary>
    public static float Ascent(this GraphicsContext context, PCLFont font)
    {
      var ts = Settings.TS;
      var ans = ts.Ascent(font);
      return ans;
    }
    public static float Descent(this GraphicsContext context, PCLFont font)
    {
      var ts = Settings.TS;
      var ans = ts.Descent(font);
      return ans;
    }


    public static RectangleF BoundingRectangle(this GraphicsContext context, AttributedString s, float? maxWidth = null)
    {
      var ts = Settings.TS;
      var ans = ts.BoundingRectangle(s, maxWidth);
      return ans;
    }
    public static float BoundingWidth(this GraphicsContext context, AttributedString s, float? maxWidth = null)
    {
      var ts = Settings.TS;
      var ans = ts.BoundingWidth(s, maxWidth);
      return ans;
    }

    public static float BoundingHeight(this GraphicsContext context, AttributedString s, float? maxHeight = null)
    {
      var ts = Settings.TS;
      var ans = ts.BoundingHeight(s, maxHeight);
      return ans;
    }

    public static void DrawLine (this GraphicsContext context, PointF p1, PointF p2)
    {
      context.DrawLine(p1.X, p1.Y, p2.X, p2.Y);
    }

    public static void DrawLine (this GraphicsContext context, PointF p1, PointF p2, Color color)
    {
      var x1 = p1.X;
      var y1 = p1.Y;
      var x2 = p2.X;
      var y2 = p2.Y;
      context.DrawLine(x1, y1, x2, y2, color);
    }

    /// <summary>
    /// The colour stays set on the context for later drawing.
    /// </summary>
    public static void DrawLine(this GraphicsContext context, float x1, float y1, float x2, float y2, Color color)
    {
      context.SetColor(color);
      context.DrawLine(x1, y1, x2, y2);
    }



    public static void DrawLine(this GraphicsContext context, LineF line, Color color)
    {
      context.DrawLine(line.Point1, line.Point2, color);
    }


    public static void DrawLine(this GraphicsContext context, LineF line)
    {
      context.DrawLine(line.Point1, line.Point2);
    }




    /// <summary>
    /// Measures at the origin and then shifts the box by x, y, leaving its size alone. A measured
    /// (0,-40,120,50) at x 100, y 200 becomes (100,160,120,50).
    /// </summary>
    public static RectangleF BoundingRectangle (this GraphicsContext context, AttributedString s, float x, float y, float? maxWidth = null)
    {
      var tmp = context.BoundingRectangle(s, maxWidth);
      var ans = tmp;
      ans.X = x + tmp.X;
      ans.Y = y + tmp.Y;
      return ans;
    }

    /// <summary>
    /// Returns how far left of the anchor x the text starts: 0 for Left, half the width for Center,
    /// the full width for Right. Any other alignment throws NotSupportedException.
    /// </summary>
    private static float TextDX (float width, HorizontalAlignmentEnum alignment)
    {
      var ans = 0.0f;
      switch (alignment)
      {
          case HorizontalAlignmentEnum.Left:
            break;
          case HorizontalAlignmentEnum.Center:
            // The int cast truncates, so a width of 75 gives 37, not 37.5.
            ans = (int)(width / 2);
            break;
          case HorizontalAlignmentEnum.Right:
            ans = width;
            break;
          default:
            throw new NotSupportedException();
      }
      return ans;
    }

    /// <summary>
    /// Offset from the baseline to the anchor. The text is drawn at y minus this value, so Top
    /// (-ascent) puts the baseline one ascent below the anchor.
    /// </summary>
    internal static float TextDY(float height, float ascent, VerticalAlignmentEnum alignment)
    {
      float ans;
      switch (alignment)
      {
        case VerticalAlignmentEnum.Top:
          ans = -ascent;
          break;
        case VerticalAlignmentEnum.Baseline:
          ans = 0;
          break;
        case VerticalAlignmentEnum.Center:
          // With height 50 and ascent 40 this gives 25 - 40 = -15, so the baseline sits 15 below
          // the anchor and the box spans 25 above to 25 below it.
          ans = (int)(height / 2) - ascent;
          break;
        case VerticalAlignmentEnum.Bottom:
          // With height 50 and ascent 40 this gives 10, so the baseline is 10 above the anchor and
          // the box's bottom edge lands on it.
          ans = height - ascent;
          break;
        default:
          throw new NotSupportedException();
      }
      return ans;
    }

    /// <summary>
    /// Sets centre alignment on s before drawing, so x, y become the middle of the measured box.
    /// </summary>
    public static void DrawCenteredText(this GraphicsContext context, AttributedString s, float x, float y, float? maxWidth = null)
    {
      s.HorizontalAlignmentQ = HorizontalAlignmentEnum.Center;
      s.VerticalAlignmentQ = VerticalAlignmentEnum.Center;
      context.DrawText(s, x, y, maxWidth);
    }

    /// <summary>
    /// Example: a box of width 120 and height 50 with ascent 40, centred both ways at (200,100),
    /// gives dx 60 and dy -15, so the text is drawn at (140,115).
    /// </summary>
    public static void DrawText(this GraphicsContext context, AttributedString s, float x, float y, float? maxWidth = null)
    {
      var halignment = s.HorizontalAlignment;
      var valignment = s.VerticalAlignment;
      var trect = Settings.TS.BoundingRectangle(s, maxWidth);
      var width = trect.Width;
      var height = trect.Height;
      var dx = TextDX(width, halignment);
      var font = s.Font;
      var ascent = Settings.TS.Ascent(font);
      var dy = TextDY(height, ascent, valignment);
      var x2 = x - dx;
      var y2 = y - dy;
      CommonDebug.CheckCoordinates(x2, y2);
      context.DrawTextImplementation(s, x2, y2,  maxWidth);
    }

    /// <summary>
    /// The anchor is placed inside outerRect at the fractions of its width and height that each
    /// alignment's Multiplier returns. The point overload then applies the alignment offsets, and
    /// the rectangle's width becomes the wrap width.
    /// </summary>
    public static void DrawText(this GraphicsContext context, AttributedString s, RectangleF outerRect)
    {
      var halignment = s.HorizontalAlignment;
      var valignment = s.VerticalAlignment;
      var fx = halignment.Multiplier();
      var fy = valignment.Multiplier();
      var x1 = outerRect.X;
      var y1 = outerRect.Y;
      var x = x1 + fx * outerRect.Width;
      var y = y1 + fy * outerRect.Height;

      context.SetStrokeWidth(1);
      context.DrawText(s, x, y, outerRect.Width);
    }

    public static void DrawNinePatchBitmap (this GraphicsContext context, IBitmap bitmap, RectangleF targetRect, ThicknessF nonStretchThickness, Color? colorForAlphaImages)
    {
      context.DrawNinePatchBitmap(bitmap, targetRect.X, targetRect.Y, nonStretchThickness, targetRect.Size, colorForAlphaImages);
    }

    /// <summary>
    /// Each edge is centred on the rectangle's border and extended by half the stroke width,
    /// truncated, at both ends so the corners fill in. For stroke 5, delta is 2 and the left edge
    /// runs from top-2 to bottom+2.
    /// </summary>
    public static void DrawRectangle(this GraphicsContext context, RectangleF rect, Color color, float strokeWidth)
    {
      context.SetStrokeWidth(strokeWidth);
      var delta = (int)(strokeWidth / 2);
      var left = rect.Left;
      var left2 = left - delta;
      var right = rect.Right;
      var right2 = right + delta;
      var top = rect.Top;
      var top2 = top - delta;
      var bottom = rect.Bottom;
      var bottom2 = bottom + delta;
      context.DrawLine(left, top2, left, bottom2, color);
      context.DrawLine(left2, bottom, right2, bottom, color);
      context.DrawLine(right, bottom2, right, top2, color);
      context.DrawLine(right2, top, left2, top, color);
      context.DrawPath();
    }

    /// <summary>
    /// Fills with a single line along the vertical middle whose stroke is the full height. For
    /// (10,20,100,30) that is stroke 30 from x 10 to 110 at y 35. The stroke width stays at the
    /// height afterwards. A negative height only hits the debug breakpoint and still draws.
    /// </summary>
    public static void DrawFilledRectangleSetsStrokeWidth(this GraphicsContext context, RectangleF rect, Color color)
    {
      var height = rect.Height;
      if (height < 0)
      {
        CommonDebug.InvalidOperationBreakpoint();
      }
      context.SetStrokeWidth(height);
      var left = rect.X;
      var right = rect.Right;
      var cy = rect.Y + rect.Height / 2;
      context.DrawLine(left, cy, right, cy, color);
      context.DrawPath();
    }

    /// <summary>
    /// The fill comes first, on a rect adjusted by half the stroke width through Inset. The frame
    /// is drawn over it. DrawRectangle sets its own stroke width, replacing the height-sized one
    /// the fill left behind.
    /// </summary>
    public static void DrawAndFillRectangle(this GraphicsContext context, RectangleF rect, float strokeWidth, Color strokeColor, Color fillColor)
    {
      var rhalf = strokeWidth / 2;
      var frameRect = rect.Inset(new ThicknessF((LinearMeasure)rhalf));
      context.DrawFilledRectangleSetsStrokeWidth(frameRect, fillColor);
      context.DrawRectangle(rect, strokeColor, strokeWidth);
    }

    public static void LineTo (this GraphicsContext g, PointF point)
    {
      g.LineTo(point.X, point.Y);
    }

    public static void MoveTo (this GraphicsContext g, PointF point)
    {
      g.MoveTo(point.X, point.Y);
    }

    /// <summary>
    /// A pixel result of exactly zero becomes 1 so the line stays visible. Any other value,
    /// fractions included, passes through as is.
    /// </summary>
    public static void SetStrokeWidthCM(this GraphicsContext g, float widthCM) {
      var widthPixels = ScreenAdditions.ScreenCM(Screen.MainScreen, widthCM);
      if (widthPixels == 0.0) {
        widthPixels = 1.0f;
        }
      g.SetStrokeWidth(widthPixels);
    }

  }
}

using System;
using System.Drawing;

namespace Zenmerio.Common
{
	public static partial class RectangleFAdditions
	{
		/// <summary>
		/// The unset marker: every field NaN.
		/// </summary>
		public static RectangleF NaN { get; } = new RectangleF(float.NaN, float.NaN, float.NaN, float.NaN);

		/// <summary>
		/// The empty rectangle at the origin, for "no frame".
		/// </summary>
		public static RectangleF NullRect { get; } = new RectangleF(0, 0, 0, 0);

		public static bool IsNaN(this RectangleF rect)
		{
			return float.IsNaN(rect.X) || float.IsNaN(rect.Y) || float.IsNaN(rect.Width) || float.IsNaN(rect.Height);
		}

		public static bool IsNaNOrEmpty(this RectangleF rect)
		{
			return rect.IsNaN() || rect.Width <= 0 || rect.Height <= 0;
		}

		public static bool IsFinite(this RectangleF rect)
		{
			return FloatAdditions.AllFinite(rect.X, rect.Y, rect.Width, rect.Height);
		}

		/// <summary>
		/// True when the two rectangles share some area; an empty or NaN rectangle meets nothing.
		/// </summary>
		public static bool ReallyIntersectsWith(this RectangleF rect, RectangleF other)
		{
			if (rect.IsNaNOrEmpty() || other.IsNaNOrEmpty())
			{
				return false;
			}
			return rect.IntersectsWith(other);
		}

		/// <summary>
		/// Finite, with a size that is not negative.
		/// </summary>
		public static bool IsSane(this RectangleF rect)
		{
			return rect.IsFinite() && rect.Width >= 0 && rect.Height >= 0;
		}

		/// <summary>
		/// The union, where a NaN rectangle counts as nothing: the union with NaN is the other
		/// rectangle, and two NaNs give NaN.
		/// </summary>
		public static RectangleF UnionNanAware(RectangleF a, RectangleF b)
		{
			if (a.IsNaN())
			{
				return b;
			}
			if (b.IsNaN())
			{
				return a;
			}
			return RectangleF.Union(a, b);
		}

		/// <summary>
		/// A rectangle of the given size placed so that the point (x, y) falls at the given
		/// proportions of it: 0, 0 puts the point at the top left, 0.5, 0.5 at the centre.
		/// </summary>
		public static RectangleF RectangleRelativeToPoint(float x, float y, float width, float height, float proportionX, float proportionY)
		{
			return new RectangleF(x - width * proportionX, y - height * proportionY, width, height);
		}

		public static RectangleF FromCenterAndSize(PointF center, SizeF size)
		{
			return RectangleRelativeToPoint(center.X, center.Y, size.Width, size.Height, 0.5f, 0.5f);
		}

		/// <summary>
		/// The rectangle spanned by two corners in any order.
		/// </summary>
		public static RectangleF FromPoints(PointF p1, PointF p2)
		{
			var left = Math.Min(p1.X, p2.X);
			var top = Math.Min(p1.Y, p2.Y);
			return new RectangleF(left, top, Math.Abs(p1.X - p2.X), Math.Abs(p1.Y - p2.Y));
		}

		/// <summary>
		/// NaN fields taken from the fallback rectangle.
		/// </summary>
		public static RectangleF ResolveNaN(this RectangleF rect, RectangleF fallback)
		{
			return new RectangleF(
				float.IsNaN(rect.X) ? fallback.X : rect.X,
				float.IsNaN(rect.Y) ? fallback.Y : rect.Y,
				float.IsNaN(rect.Width) ? fallback.Width : rect.Width,
				float.IsNaN(rect.Height) ? fallback.Height : rect.Height);
		}

		public static RectangleF Plus(this RectangleF rect, PointF offset)
		{
			return new RectangleF(rect.X + offset.X, rect.Y + offset.Y, rect.Width, rect.Height);
		}

		public static RectangleF Minus(this RectangleF rect, PointF offset)
		{
			return new RectangleF(rect.X - offset.X, rect.Y - offset.Y, rect.Width, rect.Height);
		}

		/// <summary>
		/// Position and size all scaled by factor, as if the whole drawing were scaled.
		/// </summary>
		public static RectangleF Times(this RectangleF rect, float factor)
		{
			return new RectangleF(rect.X * factor, rect.Y * factor, rect.Width * factor, rect.Height * factor);
		}

		/// <summary>
		/// The rectangle shrunk by the thickness on each side; a negative thickness grows it.
		/// </summary>
		public static RectangleF Inset(this RectangleF rect, ThicknessF thickness)
		{
			return new RectangleF(
				rect.X + thickness.Left,
				rect.Y + thickness.Top,
				rect.Width - thickness.Left - thickness.Right,
				rect.Height - thickness.Top - thickness.Bottom);
		}

		public static RectangleF Inset(this RectangleF rect, float inset)
		{
			return rect.Inset(new ThicknessF(inset));
		}

		public static float ProportionalX(this RectangleF rect, float proportion)
		{
			return rect.X + rect.Width * proportion;
		}

		public static float ProportionalY(this RectangleF rect, float proportion)
		{
			return rect.Y + rect.Height * proportion;
		}

		public static float YMid(this RectangleF rect)
		{
			return rect.ProportionalY(0.5f);
		}

		/// <summary>
		/// Top-left, top-right, bottom-right, bottom-left.
		/// </summary>
		public static PointF[] Corners(this RectangleF rect)
		{
			return new[] {
				new PointF(rect.Left, rect.Top),
				new PointF(rect.Right, rect.Top),
				new PointF(rect.Right, rect.Bottom),
				new PointF(rect.Left, rect.Bottom)
			};
		}

		public static PointF Center(this RectangleF rect)
		{
			return new PointF(rect.ProportionalX(0.5f), rect.ProportionalY(0.5f));
		}

		public static string ToShortString(this RectangleF rect)
		{
			return string.Format("{{{0},{1} {2}x{3}}}", rect.X, rect.Y, rect.Width, rect.Height);
		}
	}
}

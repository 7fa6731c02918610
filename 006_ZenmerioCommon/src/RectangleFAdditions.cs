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
		public static float XMid(this RectangleF rect)
		{
			return rect.X + rect.Width / 2;
		}

		public static float MinDimension(this RectangleF rect)
		{
			return Math.Min(rect.Width, rect.Height);
		}

		/// <summary>
		/// Squared distance from the point to the nearest point of the rectangle; 0 inside it.
		/// </summary>
		public static float DistanceSquaredFromPoint(this RectangleF rect, PointF point)
		{
			var dx = Math.Max(0, Math.Max(rect.Left - point.X, point.X - rect.Right));
			var dy = Math.Max(0, Math.Max(rect.Top - point.Y, point.Y - rect.Bottom));
			return dx * dx + dy * dy;
		}

		public static RectangleF Intersection(this RectangleF rect, RectangleF other)
		{
			return RectangleF.Intersect(rect, other);
		}

		/// <summary>
		/// The rectangle cut down vertically to the band from top, height high; x and width stay.
		/// A rectangle outside the band keeps no height.
		/// </summary>
		public static RectangleF IntersectY(this RectangleF rect, float top, float height)
		{
			var y0 = Math.Max(rect.Top, top);
			var y1 = Math.Min(rect.Bottom, top + height);
			return new RectangleF(rect.X, y0, rect.Width, Math.Max(0, y1 - y0));
		}

		/// <summary>
		/// x and width scaled by xScale, y and height by yScale; with round, to whole units.
		/// </summary>
		public static RectangleF TimesXY(this RectangleF rect, float xScale, float yScale, bool round)
		{
			var result = new RectangleF(rect.X * xScale, rect.Y * yScale, rect.Width * xScale, rect.Height * yScale);
			if (round)
			{
				result = new RectangleF(result.X.RoundToFloat(), result.Y.RoundToFloat(), result.Width.RoundToFloat(), result.Height.RoundToFloat());
			}
			return result;
		}

		/// <summary>
		/// Whether inner lies within rect, leaving out an axis on which inner is NaN (a target
		/// known only across or only down). A NaN rect contains nothing.
		/// </summary>
		public static bool ContainsNaNAware(this RectangleF rect, RectangleF inner)
		{
			if (rect.IsNaN())
			{
				return false;
			}
			var xOK = float.IsNaN(inner.X) || float.IsNaN(inner.Width) || (inner.Left >= rect.Left && inner.Right <= rect.Right);
			var yOK = float.IsNaN(inner.Y) || float.IsNaN(inner.Height) || (inner.Top >= rect.Top && inner.Bottom <= rect.Bottom);
			return xOK && yOK;
		}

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

		/// <summary>
		/// The rectangle moved, not resized, so that it lies inside (0, 0, size) as far as it fits;
		/// the top-left corner wins when it is larger.
		/// </summary>
		public static RectangleF TranslateToBeInsideOf(this RectangleF rect, SizeF size)
		{
			var x = Math.Max(0, Math.Min(rect.X, size.Width - rect.Width));
			var y = Math.Max(0, Math.Min(rect.Y, size.Height - rect.Height));
			return new RectangleF(x, y, rect.Width, rect.Height);
		}
	}
}

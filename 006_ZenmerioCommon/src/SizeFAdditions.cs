using System;
using System.Drawing;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common
{
	public static class SizeFAdditions
	{
		/// <summary>
		/// The unset marker: both sides NaN.
		/// </summary>
		public static SizeF NaN { get; } = new SizeF(float.NaN, float.NaN);

		public static bool IsNaN(this SizeF size)
		{
			return float.IsNaN(size.Width) || float.IsNaN(size.Height);
		}

		/// <summary>
		/// Both sides finite and not negative.
		/// </summary>
		public static bool IsSane(this SizeF size)
		{
			return size.Width.IsFinite() && size.Height.IsFinite() && size.Width >= 0 && size.Height >= 0;
		}

		public static SizeL ToSizeL(this SizeF size)
		{
			return new SizeL(size);
		}

		public static RectangleF ToRectangleF(this SizeF size)
		{
			return new RectangleF(PointF.Empty, size);
		}

		public static SizeF Plus(this SizeF size, SizeF other)
		{
			return new SizeF(size.Width + other.Width, size.Height + other.Height);
		}

		/// <summary>
		/// The smallest size holding both: the larger width by the larger height. A NaN side (a size
		/// not known yet) adds nothing.
		/// </summary>
		public static SizeF Union(this SizeF size, SizeF other)
		{
			return new SizeF(FloatAdditions.Max(size.Width, other.Width), FloatAdditions.Max(size.Height, other.Height));
		}

		/// <summary>
		/// Two sizes side by side: widths add, the taller height wins.
		/// </summary>
		public static SizeF CombineInRow(SizeF left, SizeF right)
		{
			return new SizeF(left.Width + right.Width, Math.Max(left.Height, right.Height));
		}

		public static SizeF FromDoubles(double width, double height)
		{
			return new SizeF((float)width, (float)height);
		}

		public static SizeF MultiplyAndRound(this SizeF size, float factor)
		{
			return new SizeF(size.Width.MultiplyAndRound(factor), size.Height.MultiplyAndRound(factor));
		}

		/// <summary>
		/// Side by side subtraction, not clamped: more taken than there is gives a negative side.
		/// </summary>
		public static SizeF Minus(this SizeF size, SizeF other)
		{
			return new SizeF(size.Width - other.Width, size.Height - other.Height);
		}

		public static string ToDebugString(this SizeF size)
		{
			return size.Width + "x" + size.Height;
		}

		/// <summary>
		/// The size grown by the thickness on every side.
		/// </summary>
		public static SizeF Plus(this SizeF size, ThicknessF thickness)
		{
			return size.Plus(thickness.LinearSize());
		}

		public static SizeF Times(this SizeF size, float factor)
		{
			return new SizeF(size.Width * factor, size.Height * factor);
		}

		/// <summary>
		/// Whether the height is at least ratio times the width: 2 for very tall, under 1 to let
		/// nearly square sizes count.
		/// </summary>
		public static bool IsPortraitWithRatio(this SizeF size, float ratio)
		{
			return size.Height >= size.Width * ratio;
		}

		/// <summary>
		/// The largest of the four strips of the size (left of, right of, above and below avoid)
		/// that does not overlap avoid; the whole size when avoid lies outside it.
		/// </summary>
		public static RectangleF LargestRectNotContaining(this SizeF size, RectangleF avoid)
		{
			var whole = size.ToRectangleF();
			if (!whole.IntersectsWith(avoid))
			{
				return whole;
			}
			var left = new RectangleF(0, 0, Math.Max(0, avoid.Left), size.Height);
			var right = new RectangleF(Math.Min(size.Width, avoid.Right), 0, Math.Max(0, size.Width - avoid.Right), size.Height);
			var above = new RectangleF(0, 0, size.Width, Math.Max(0, avoid.Top));
			var below = new RectangleF(0, Math.Min(size.Height, avoid.Bottom), size.Width, Math.Max(0, size.Height - avoid.Bottom));
			var strips = new[] { left, right, above, below };
			var result = strips[0];
			foreach (var strip in strips)
			{
				if (strip.Width * strip.Height > result.Width * result.Height)
				{
					result = strip;
				}
			}
			return result;
		}

		public static bool IsFinite(this SizeF size)
		{
			return size.Width.IsFinite() && size.Height.IsFinite();
		}

		/// <summary>
		/// Sane, and neither side above maxSide; with allowNaN a NaN side passes too.
		/// </summary>
		public static bool IsSane(this SizeF size, bool allowNaN, float maxSide)
		{
			if (allowNaN && size.IsNaN())
			{
				return true;
			}
			return size.IsSane() && size.Width <= maxSide && size.Height <= maxSide;
		}

		/// <summary>
		/// The shorter of the two sides.
		/// </summary>
		public static float MinSide(this SizeF size)
		{
			return Math.Min(size.Width, size.Height);
		}
	}
}

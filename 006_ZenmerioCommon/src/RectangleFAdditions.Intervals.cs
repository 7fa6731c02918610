using System.Drawing;

namespace Zenmerio.Common
{
	/// <summary>
	/// Rectangles taken apart into, and built from, their horizontal and vertical intervals.
	/// </summary>
	public static partial class RectangleFAdditions
	{
		public static RectangleF FromIntervals(IntervalF xInterval, IntervalF yInterval)
		{
			return new RectangleF(xInterval.Start, yInterval.Start, xInterval.Width, yInterval.Width);
		}

		public static IntervalF XInterval(this RectangleF rect)
		{
			return new IntervalF(rect.X, rect.Width);
		}

		public static IntervalF YInterval(this RectangleF rect)
		{
			return new IntervalF(rect.Y, rect.Height);
		}

		/// <summary>
		/// The origin a viewport at viewportOrigin must scroll to so that toRect shows, moving
		/// each axis as little as possible (see IntervalFAdditions.ScrollTarget).
		/// </summary>
		public static PointF ScrollTarget(RectangleF viewportRect, PointF viewportOrigin, RectangleF toRect)
		{
			var x = viewportRect.XInterval().ScrollTarget(viewportOrigin.X, toRect.XInterval());
			var y = viewportRect.YInterval().ScrollTarget(viewportOrigin.Y, toRect.YInterval());
			return new PointF(x, y);
		}
	}
}

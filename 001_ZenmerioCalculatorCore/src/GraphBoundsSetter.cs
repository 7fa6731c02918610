using System;
using System.Linq;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// a note: there might be more bounds verification in GraphWindowModel,
	/// specifically CheckMinsAndMaxes(), which is called from various places.
	/// 
	/// in this class, we have a somewhat similar check, but its focus is slightly different:
	/// we want to check that beginning a zoom or pinch action will put the bounds
	/// into a valid place. so the checks we do here a little bit more generous, and
	/// is somewhere in between CheckMinsAndMaxes and ChangeBoundsForArrowKeys.
	/// </summary>
	static class GraphBoundsSetter
	{
		/// <summary>
		/// Smallest allowed absolute gap between min and max.
		/// </summary>
		const double smallNumber = 0.000000001;
		/// <summary>
		/// Smallest allowed gap relative to the size of the bound, for large values.
		/// </summary>
		const double smallRatio = 0.0000000000001;
		const double maxAbsAnyBound = 10e29;

		public static double MinWithMinimalCheck(double min)
		{
			return Math.Max(min, -maxAbsAnyBound);
		}

		public static double MaxWithMinimalCheck(double max)
		{
			return Math.Min(max, maxAbsAnyBound);
		}

		public static double MinWithFullCheck(double min, double max)
		{
			// Min must stay below max by at least the larger of the two gaps.
			var smallNumberResult = max - smallNumber;
			var smallRatioResult = max - smallRatio * Math.Abs(max);
			var options = Math.Min(smallNumberResult, smallRatioResult);
			// An infinite or NaN min is replaced by max minus one before clamping.
			if (double.IsInfinity(min) || double.IsNaN(min))
			{
				min = max - 1;
			}
			return MinWithMinimalCheck(Math.Min(min, options));
		}

		public static double MaxWithFullCheck(double min, double max)
		{
			var smallNumberResult = min + smallNumber;
			var smallRatioResult = min + smallRatio * Math.Abs(min);
			var options = Math.Max(smallNumberResult, smallRatioResult);
			if (double.IsInfinity(max) || double.IsNaN(max))
			{
				max = min + 1;
			}
			return MaxWithMinimalCheck(Math.Max(max, options));
		}

		/// <summary>
		/// Zooming in cannot shrink the range below the minimal gap: range 2 centered at 0 gives
		/// 1e-9 / 2.
		/// </summary>
		public static double MinZoomFactor(double min, double max)
		{
			var center = (max + min) / 2;
			var centerishValue = Math.Abs(center) * smallRatio;
			var magnitude = max - min;
			var top = Math.Max(smallNumber, centerishValue);
			var result = top / magnitude;
			return result;
		}

		/// <summary>
		/// Zooming out stops when the bound farthest from zero would pass maxAbsAnyBound.
		/// </summary>
		public static double MaxZoomFactor(double min, double max)
		{
			var minIsPositive = min >= 0;
			var maxIsNegative = max <= 0;
			double result;
			if (minIsPositive)
			{
				result = maxAbsAnyBound / max;
			}
			else if (maxIsNegative)
			{
				result = -(maxAbsAnyBound / min);
			}
			else
			{
				// in general, the lesser of maxAbsAnyBound / |min|, maxAbsAnyBound / max

				var minFactor = maxAbsAnyBound / -min;
				var maxFactor = maxAbsAnyBound / max;
				result = Math.Min(minFactor, maxFactor);
			}
			return result;
		}

		public static double ActualZoomFactor(double requestedFactor, double min, double max)
		{
			var minAllowedZoom = MinZoomFactor(min, max);
			var maxAllowedZoom = MaxZoomFactor(min, max);
			// Clamps the requested factor to the allowed range, with the maximum winning if they
			// cross.
			return Math.Min(Math.Max(minAllowedZoom, requestedFactor), maxAllowedZoom);
		}
	}
}

/*
 * Helpers for lists of doubles. They test whether every value is whole, build an evenly spaced
 * grid, and grow or trim an evenly spaced grid so it just spans a requested range while counting
 * the net points changed at each end.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
	internal static class ListDoubleAdditions
	{
		public static bool AllIntegers(this List<double> list)
		{
			var result = true;
			foreach (var item in list)
			{
				if (item != (int)item)
				{
					result = false;
					break;
				}
			}
			return result;
		}

		public static List<double> EqualSpacedList(double minValue, double maxValue, int nPoints)
		{
			var pieceHeights = new List<double>();
			for (var ii = 0; ii < nPoints; ii++)
			{
				double x;
				if (ii == nPoints - 1)
				{
					x = maxValue;
				}
				else
				{
					// This interpolates linearly between min and max. For example, min 0, max 10
					// and nPoints 3 give 0, then 5, then 10; the last point is set directly so it
					// is exact.
					x = ((ii * maxValue) + ((nPoints - ii - 1) * minValue)) / (nPoints - 1);
				}
				pieceHeights.Add(x);
			}
			return pieceHeights;
		}

		public static void UpdateExistingList(this List<double> list, double delta, double requestedMin, double requestedMax, out int nBot, out int nTop)
		{
			var oldMin = list[0];
			nBot = 0;
			nTop = 0;
			// Add points below the old min.
			while (oldMin > requestedMin)
			{
				oldMin -= delta;
				list.Insert(0, oldMin);
				nBot++;
			}

			var oldMaxx = list.Last();
			// Add points above the old max.
			while (oldMaxx < requestedMax)
			{
				oldMaxx += delta;
				list.Add(oldMaxx);
				nTop++;
			}
			// Surplus points are trimmed so only one point lies at or below requestedMin and one
			// at or beyond requestedMax. nBot and nTop are net counts, and they go negative when
			// the list shrank.
			while ((list[1] <= requestedMin))
			{
				list.RemoveAt(0);
				nBot--;
			}
			while (list[list.Count - 2] >= requestedMax)
			{
				list.RemoveAt(list.Count - 1); 
				nTop--;
			}
		}
	}
}

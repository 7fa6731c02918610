/*
 * Extension methods that compute the mean, variance and standard deviation of a list of doubles.
 * StandardDeviation takes the square root of Variance, and Variance divides the summed squared
 * deviations by a denominator chosen from the variance type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
	internal static class DoubleListAdditions
	{
		public static double Mean(this List<double> list)
		{
			var sum = list.Sum();
			var count = list.Count();
			// An empty list gives 0.0 / 0, which is NaN.
			var result = sum / count;
			return result;
		}

		public static double Variance(this List<double> list, VarianceType type, double populationMean = double.NaN)
		{
			double result = 0;
			var n = list.Count;
			var denominator = type.Denominator(n);
			// If the variance type gives a denominator of zero or less, the result is NaN and no
			// division happens.
			if (denominator <= 0)
			{
				result = double.NaN;
			}
			else
			{
				double listMean;
				// Population variance measures deviations from the supplied populationMean, not
				// from the list's own mean.
				if (type == VarianceType.Population)
				{
					listMean = populationMean;
				}
				else
				{
					listMean = list.Mean();
				}
				foreach (var item in list)
				{
					var preSquare = item - listMean;
					var temp = preSquare * preSquare;
					result += temp;
				}
				result /= denominator;
			}
			return result;
		}

		public static double StandardDeviation(this List<double> list, VarianceType type)
		{
			var result = Math.Sqrt(list.Variance(type));
			return result;
		}
	}
}

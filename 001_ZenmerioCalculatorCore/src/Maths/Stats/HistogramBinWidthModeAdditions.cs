/*
 * Returns a new list of the display names "Automatic" and "Fixed", in that order.
 */
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
	internal static class HistogramBinWidthModeAdditions
	{
		public static List<string> GetNames()
		{
			return new List<string>
				{
					"Automatic",
					"Fixed",
				};
		}
	}
}

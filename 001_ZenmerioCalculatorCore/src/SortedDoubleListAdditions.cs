using System.Collections.Generic;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Calculator.Core
{
	public static class SortedDoubleListAdditions
	{

		/// <summary>
		/// Gets a list of all the modes.  Empty list if the list is empty.
		/// The class assumes the list is sorted.
		/// </summary>
		/// <returns>The modes.</returns>
		/// <param name="list">List.</param>
		public static List<double> AllModes(this List<double> list)
		{
			// Counts runs of equal neighbours, so sorting is required. In {1,1,2,2,3} both 1 and 2
			// are returned; if every value is distinct, every value is returned.
			List<double> modes = new List<double>();
			int count = list.Count;
			if(count > 0)
			{
				int runLength = 0;
				int currModeLength = 0;
				double runValue = list[0];
				// The first element always starts a new run.
				bool fIgnoreFirst = true;
				foreach(double value in list)
				{
					bool newRun = (value == runValue) == false;
					// Comparison uses ==, so a NaN never equals its run value and each NaN forms a
					// run of length 1.
					if(fIgnoreFirst || newRun)
					{
						fIgnoreFirst = false;
						runLength = 1;
						runValue = value;
					}
					else
					{
						runLength += 1;
					}
					if(runLength == currModeLength)
					{
						modes.Add(value);
					}
					else if(runLength > currModeLength)
					{
						modes.Clear();
						modes.Add(value);
						currModeLength = runLength;
					}
				}
			}
			return modes;
		}

		/// <summary>
		/// Gets the median of a sorted list.  NaN if the list is empty.
		/// </summary>
		/// <returns>The median.</returns>
		/// <param name="list">List.</param>
		public static double Median(this List<double> list)
		{
			int count = list.Count;
			double ret;
			if(count == 0)
			{
				ret = double.NaN;
			}
			else if(count%2 == 1)
			{
				ret = list[count/2];
			}
			else
			{
				double left = list[count/2-1];
				double right = list[count/2];
				// Even count: for {1,2,3,4} this averages the elements at indexes 1 and 2, giving
				// 2.5.
				ret = (left + right) / 2.0;
			}
			return ret;
		}

		/// <summary>
		/// Returns NaN if list length is 0.  Only works on sorted lists.
		/// </summary>
		/// <returns>The quartile.</returns>
		/// <param name="list">List.</param>
		public static double LowerQuartile(this List<double> list)
		{
			int count = list.Count;
			int countMod = count%4;
			double ret;
			if(count == 0)
			{
				ret = double.NaN;
			}
			else
			{
				// Takes the median of the lower half, leaving out the middle element when the
				// count is odd. For count 1 the single value is returned.
				switch (countMod)
				{
					case 0:
					case 1:
					{
						if(count == 1)
						{
							ret = list[0];
							break;
						}
						int leftMedian = count/4-1;
						// Count 8: indexes 1 and 2 are averaged. Count 5: indexes 0 and 1 are
						// averaged.
						ret = (list[leftMedian] + list[leftMedian+1])/2.0;
						break;
					}
					case 2:
					case 3:
					{
						// Count 6: the lower half is indexes 0 to 2, so index 1 is used. Count 7:
						// index 1 is used.
						int middle = count/4;
						ret = list[middle];
						break;
					}
					default:
					{
						throw new TheAuthorOfThisMethodScrewedUpException();
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns NaN if list length is 0.  Only works on sorted lists.
		/// </summary>
		/// <returns>The quartile.</returns>
		/// <param name="list">List.</param>
		public static double UpperQuartile(this List<double> list)
		{
			int count = list.Count;
			int countMod = count%4;
			double ret;
			if(count == 0)
			{
				ret = double.NaN;
			}
			else
			{
				// Mirrors LowerQuartile on the upper half. For count 1 the single value is
				// returned.
				switch (countMod)
				{
					case 0:
					{
						// Count 8: indexes 5 and 6 are averaged.
						int leftMedian = 3*(count/4)-1;
						ret = (list[leftMedian] + list[leftMedian+1])/2.0;
						break;
					}
					case 1:
					{
						// Count 5: indexes 3 and 4 are averaged.
						if(count == 1)
						{
							ret = list[0];
							break;
						}
						int leftMedian = 3*(count/4);
						ret = (list[leftMedian] + list[leftMedian+1])/2.0;
						break;
					}
					case 2:
					{
						// Count 6: index 4 is used.
						int middle = 3*(count/4)+1;
						ret = list[middle];
						break;
					}
					case 3:
					{
						// Count 7: index 5 is used.
						int middle = 3*(count/4)+2;
						ret = list[middle];
						break;
					}
					default:
					{
						throw new TheAuthorOfThisMethodScrewedUpException();
					}
				}

			}
			return ret;
		}
	}
}

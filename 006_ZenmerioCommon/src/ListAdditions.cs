using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
	public static class NestedIListAdditions
	{
		/// <summary>
		/// Returns defaultValue unless ContainsIndex accepts both the outer and the inner index, so
		/// short or ragged nested lists give the default instead of an index error.
		/// </summary>
		public static T EntryAtOrDefault<T>(this IList<IList<T>> nestedList, int outerIndex, int innerIndex, T defaultValue = default)
		{
			var result = defaultValue;
			if (nestedList.ContainsIndex(outerIndex))
			{
				var list = nestedList[outerIndex];
				if (list.ContainsIndex(innerIndex))
				{
					result = list[innerIndex];
				}
			}
			return result;
		}

		/// <summary>
		/// Column-wise maximum over rows of differing lengths. A column starts at minValue when
		/// first reached, e.g. rows [1,5] and [3] with minValue 0 give [3,5].
		/// </summary>
		public static List<T> NestedColumnMax<T>(this List<List<T>> list, T minValue)
			where T:IComparable
		{
			var result = new List<T>();
			foreach (var sublist in list)
			{
				for (var i = 0; i < sublist.Count; i++)
				{
					if (i == result.Count)
					{
						result.Add(minValue);
					}
					if (sublist[i].CompareTo(result[i]) > 0)
					{
						result[i] = sublist[i];
					}
				}
			}
			return result;
		}
	}

	public static class NestedLists
	{
		public static List<List<T>> BuildSquare<T>(params T[] values)
		{
			List<T> allEntries = values.ToList();
			// The side is the square root rounded down, so 10 values give a 3 by 3 square and the
			// last value is dropped.
			int sideLength = (int)Math.Sqrt(values.Count());
			List<List<T>> result = new List<List<T>>();
			for (int i = 0; i < sideLength; i++)
			{
				IEnumerable<T> range = allEntries.GetRange(i * sideLength, sideLength);
				result.Add(range.ToList());
			}
			return result;
		}

		public static List<List<T>> BuildRectangular<T>(int nLists, params T[] entries)
		{
			List<T> allEntries = entries.ToList();
			List<List<T>> result = new List<List<T>>();
			// Integer division: 7 entries in 2 lists gives 3 per list and drops the trailing
			// entry. An nLists of zero throws DivideByZeroException.
			var entriesPerList = entries.Count() / nLists;
			for (int i = 0; i < nLists; i++)
			{
				List<T> range = allEntries.GetRange(i * entriesPerList, entriesPerList);
				result.Add(range.ToList());
			}
			return result;
		}

	}
}

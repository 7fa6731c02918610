/*
 * Joins strings from right to left into one tab-separated line, padding each entry that comes
 * before a kept entry to a minimum width.
 */
using System;
using System.Collections.Generic;

namespace Zenmerio.Common
{
	public static class StringListAdditions
	{
		public static string SpaceSeparatedCombine(this List<string> strings, List<int> minEntryWidths)
		{
			var totalStrings = strings.Count;
			var result = "";
			bool someStringListed = false;
			bool previousStringRelevant = false;

			for (var i = totalStrings - 1; i >= 0; i--)
			{
				previousStringRelevant = someStringListed;
				var nextString = strings[i];
				if (!string.IsNullOrEmpty(nextString))
				{
					someStringListed = true;
				}
				// Trailing null or empty entries are dropped; once a nonempty entry is found from
				// the end, every earlier entry, empty ones included, is kept.
				if (someStringListed)
				{
					var nextStringWithSpaces = nextString;
					if (previousStringRelevant)
					{
						int minWidth;
						if (minEntryWidths != null && i < minEntryWidths.Count)
						{
							minWidth = minEntryWidths[i];
						}
						else
						{
							minWidth = 0;
						}
						// Padding runs until the length exceeds minWidth: ["ab", "cd"] with widths
						// [3] gives "ab  \tcd".
						while (nextStringWithSpaces.Length <= minWidth)
						{
							nextStringWithSpaces += " ";
						}
						nextStringWithSpaces += "\t";
					}
					result = nextStringWithSpaces + result;
				}
			}
			return result;
		}
	}
}

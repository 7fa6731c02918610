using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
	/// <summary>
	/// The rest of ListAdditions (UpdateEntries, IntegerStringList, Sort ...) goes in other parts.
	/// </summary>
	public static partial class ListAdditions
	{
		/// <summary>
		/// The text of each item, in order, separated by ", ": a and b give "a, b".
		/// </summary>
		public static string ToCommaSeparatedList<T>(IEnumerable<T> list, Func<T, string> itemString)
		{
			return string.Join(", ", list.Select(itemString));
		}
	}
}

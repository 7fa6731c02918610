using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
	public static class ListAdditions
	{
		/// <summary>
		/// The app's shared source of random numbers.
		/// </summary>
		public static Random Randomizer { get; } = new Random();

		/// <summary>
		/// The index of item, or -1 when the list is null or lacks it.
		/// </summary>
		public static int SafeIndexOf<T>(this IList<T> list, T item)
		{
			return list == null ? -1 : list.IndexOf(item);
		}

		/// <summary>
		/// Adds all the given items in the order given.
		/// </summary>
		public static void Add<T>(this List<T> list, params T[] items)
		{
			list.AddRange(items);
		}

		/// <summary>
		/// Adds the items at the end, last item first.
		/// </summary>
		public static void AddReversed<T>(this List<T> list, IEnumerable<T> items)
		{
			list.AddRange(items.Reverse());
		}

		/// <summary>
		/// Inserts the items at index, last item first.
		/// </summary>
		public static void InsertReversed<T>(this List<T> list, int index, IEnumerable<T> items)
		{
			list.InsertRange(index, items.Reverse());
		}

		/// <summary>
		/// The texts of the whole numbers from min to max, both included.
		/// </summary>
		public static List<string> IntegerStringList(int min, int max)
		{
			var result = new List<string>();
			for (int i = min; i <= max; i++)
			{
				result.Add(i.ToString());
			}
			return result;
		}

		/// <summary>
		/// The items' texts joined by the separator, inside the parens, e.g. "{1, 2, 3}".
		/// </summary>
		public static string ToCommaSeparatedList<T>(this IEnumerable<T> items, Func<T, string> toString, string separator = ", ", ParenType parens = null)
		{
			parens = parens ?? ParenTypes.None;
			var joined = items == null ? "" : string.Join(separator, items.Select(toString));
			return parens.Open + joined + parens.Close;
		}

		/// <summary>
		/// A list's entries' debug texts in braces, e.g. "{a, b}".
		/// </summary>
		public static string ToBracedDebugString<T>(this List<T> list)
		{
			return list.ToCommaSeparatedList(entry => CommonDebug.GetDebugString(entry), ", ", ParenTypes.CurlyBraces);
		}

		/// <summary>
		/// Puts value at index; an index past the end first pads the gap with entries from
		/// padding, so later entries keep their own index.
		/// </summary>
		public static void SetAtIndex<T>(this List<T> list, int index, T value, Func<T> padding)
		{
			while (list.Count <= index)
			{
				list.Add(padding());
			}
			list[index] = value;
		}

		/// <summary>
		/// Grows or shrinks the list at both ends: a positive change adds that many new entries
		/// (at the start for startChange, at the end for endChange), a negative one removes them.
		/// </summary>
		public static void AdjustSize<T>(this List<T> list, int startChange, int endChange, Func<T> create)
		{
			if (startChange > 0)
			{
				list.InsertRange(0, Enumerable.Range(0, startChange).Select(_ => create()));
			}
			else if (startChange < 0)
			{
				list.RemoveRange(0, Math.Min(-startChange, list.Count));
			}
			if (endChange > 0)
			{
				list.AddRange(Enumerable.Range(0, endChange).Select(_ => create()));
			}
			else if (endChange < 0)
			{
				int remove = Math.Min(-endChange, list.Count);
				list.RemoveRange(list.Count - remove, remove);
			}
		}

		/// <summary>
		/// Grows or shrinks the list at its end to newSize entries.
		/// </summary>
		public static void AdjustSize<T>(this List<T> list, int newSize, Func<T> create)
		{
			AdjustSize(list, 0, newSize - list.Count, create);
		}

		/// <summary>
		/// Sets every entry to the value.
		/// </summary>
		public static void SetAll<T>(this List<T> list, T value)
		{
			for (var i = 0; i < list.Count; i++)
			{
				list[i] = value;
			}
		}

		/// <summary>
		/// Sorts in place by the key text (ordinal).
		/// </summary>
		public static void Sort<T>(this List<T> list, Func<T, string> key)
		{
			list.Sort((a, b) => string.CompareOrdinal(key(a), key(b)));
		}

		/// <summary>
		/// Sorts in place by the numeric key; entries with equal keys keep their order.
		/// </summary>
		public static void Sort<T>(this List<T> list, Func<T, int> key)
		{
			UpdateEntries(list, list.OrderBy(key));
		}

		/// <summary>
		/// The list's entries become the items, in order.
		/// </summary>
		public static void UpdateEntries<T>(IList<T> list, IEnumerable<T> items)
		{
			var newEntries = items.ToList();
			list.Clear();
			foreach (var entry in newEntries)
			{
				list.Add(entry);
			}
		}

		/// <summary>
		/// Calls action on each item with its index. When the list changes during the pass, the
		/// pass starts again from the first item, up to tries passes in all; the last failure
		/// is thrown.
		/// </summary>
		public static void RetryingEnumerate<T>(this List<T> list, Action<T, int> action, int tries)
		{
			for (int attempt = 1; ; attempt++)
			{
				try
				{
					int i = 0;
					foreach (var item in list)
					{
						action(item, i);
						i++;
					}
					return;
				}
				catch (InvalidOperationException) when (attempt < tries)
				{
				}
			}
		}

		public static void RetryingEnumerate<T>(this List<T> list, Action<T> action, int tries)
		{
			list.RetryingEnumerate((item, i) => action(item), tries);
		}
	}
}

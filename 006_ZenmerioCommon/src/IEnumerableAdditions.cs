using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
	public static class IEnumerableAdditions
	{
		/// <summary>
		/// A new list of the items that pass the filter (all without one); a null sequence gives an
		/// empty list.
		/// </summary>
		public static List<T> ToSafeList<T>(this IEnumerable<T> items, Func<T, bool> filter = null)
		{
			if (items == null)
			{
				return new List<T>();
			}
			return filter == null ? items.ToList() : items.Where(filter).ToList();
		}

		/// <summary>
		/// The one item that matches; the default when none or several match.
		/// </summary>
		public static T OnlyOrDefault<T>(this IEnumerable<T> items, Func<T, bool> predicate)
		{
			var matches = items.Where(predicate).Take(2).ToList();
			return matches.Count == 1 ? matches[0] : default(T);
		}

		/// <summary>
		/// Calls action on the items of both sequences pairwise, as far as the shorter goes.
		/// </summary>
		public static void CoEnumerate<T1, T2>(this IEnumerable<T1> leader, IEnumerable<T2> follower, Action<T1, T2> action)
		{
			using (var e1 = leader.GetEnumerator())
			using (var e2 = follower.GetEnumerator())
			{
				while (e1.MoveNext() && e2.MoveNext())
				{
					action(e1.Current, e2.Current);
				}
			}
		}

		/// <summary>
		/// Writes each item to the debug log, one per line.
		/// </summary>
		public static void LogEnumerable<T>(this IEnumerable<T> items)
		{
			foreach (var item in items)
			{
				Debugging.CommonDebug.WriteLine(item?.ToString() ?? "null");
			}
		}

		public static bool IsEmptyEnumerable<T>(this IEnumerable<T> items)
		{
			return !items.Any();
		}

		/// <summary>
		/// Compares two sequences item by item: the first pair that differs decides, and when one
		/// sequence is a prefix of the other the longer one is greater, so (1, 10) follows (1, 9)
		/// and (1, 2, 0) follows (1, 2).
		/// </summary>
		public static int Compare<T>(this IEnumerable<T> items, IEnumerable<T> others, IComparer<T> comparer)
		{
			using (var a = items.GetEnumerator())
			using (var b = others.GetEnumerator())
			{
				while (true)
				{
					var hasA = a.MoveNext();
					var hasB = b.MoveNext();
					if (!hasA || !hasB)
					{
						return hasA.CompareTo(hasB);
					}
					var result = comparer.Compare(a.Current, b.Current);
					if (result != 0)
					{
						return result;
					}
				}
			}
		}

		public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
		{
			return items == null || !items.Any();
		}

		public static bool IsNonempty<T>(this IEnumerable<T> items)
		{
			return items != null && items.Any();
		}

		/// <summary>
		/// One of the items, each equally likely, drawn with the shared ListAdditions.Randomizer.
		/// </summary>
		public static T RandomObject<T>(this IEnumerable<T> items)
		{
			var list = items as IList<T> ?? items.ToList();
			return list[ListAdditions.Randomizer.Next(list.Count)];
		}

		/// <summary>
		/// The entry at index; out of range (or a null list) gives getDefault(index), or the
		/// default without one.
		/// </summary>
		public static T SafeEntry<T>(this IEnumerable<T> items, int index, Func<int, T> getDefault = null)
		{
			if (items != null && index >= 0)
			{
				var list = items as IList<T>;
				if (list != null)
				{
					if (index < list.Count)
					{
						return list[index];
					}
				}
				else
				{
					foreach (var item in items)
					{
						if (index-- == 0)
						{
							return item;
						}
					}
				}
			}
			return getDefault == null ? default(T) : getDefault(index);
		}

		/// <summary>
		/// The entry at index, or defaultValue when out of range (or a null list).
		/// </summary>
		public static T SafeEntry<T>(this IEnumerable<T> items, int index, T defaultValue)
		{
			return items.SafeEntry(index, i => defaultValue);
		}

		/// <summary>
		/// 0 for a null sequence.
		/// </summary>
		public static int SafeCount<T>(this IEnumerable<T> items)
		{
			return items == null ? 0 : items.Count();
		}

		/// <summary>
		/// Same length and pairwise equal (by equal, or Equals without it); two nulls are equal.
		/// </summary>
		public static bool EqualsEnumerable<T>(this IEnumerable<T> items, IEnumerable<T> others, Func<T, T, bool> equal = null)
		{
			if (items == null || others == null)
			{
				return items == null && others == null;
			}
			equal = equal ?? ((a, b) => EqualityComparer<T>.Default.Equals(a, b));
			using (var e1 = items.GetEnumerator())
			using (var e2 = others.GetEnumerator())
			{
				while (true)
				{
					bool more1 = e1.MoveNext();
					bool more2 = e2.MoveNext();
					if (more1 != more2)
					{
						return false;
					}
					if (!more1)
					{
						return true;
					}
					if (!equal(e1.Current, e2.Current))
					{
						return false;
					}
				}
			}
		}

		/// <summary>
		/// All but the last entry.
		/// </summary>
		public static IEnumerable<T> SkipLast<T>(this IEnumerable<T> items)
		{
			return Enumerable.SkipLast(items, 1);
		}

		/// <summary>
		/// Row and column of the first entry, row by row, that matches the predicate; both -1 when
		/// none does.
		/// </summary>
		public static void NestedFirst<T>(this IEnumerable<IEnumerable<T>> rows, Func<T, bool> predicate, out int row, out int column)
		{
			row = 0;
			foreach (var entries in rows)
			{
				column = entries.FirstIndex(predicate);
				if (column != -1)
				{
					return;
				}
				row++;
			}
			row = -1;
			column = -1;
		}

		/// <summary>
		/// All but the first entry.
		/// </summary>
		public static IEnumerable<T> SkipFirst<T>(this IEnumerable<T> items)
		{
			return items.Skip(1);
		}

		/// <summary>
		/// Index of the first entry matching the predicate, or -1.
		/// </summary>
		public static int FirstIndex<T>(this IEnumerable<T> items, Func<T, bool> predicate)
		{
			int index = 0;
			foreach (var item in items)
			{
				if (predicate(item))
				{
					return index;
				}
				index++;
			}
			return -1;
		}

		/// <summary>
		/// Index of the one entry matching the predicate; -1 when none or more than one match.
		/// </summary>
		public static int OnlyIndexOrNegativeOne<T>(this IEnumerable<T> items, Func<T, bool> predicate)
		{
			int found = -1;
			int index = 0;
			foreach (var item in items)
			{
				if (predicate(item))
				{
					if (found != -1)
					{
						return -1;
					}
					found = index;
				}
				index++;
			}
			return found;
		}

		/// <summary>
		/// Index of the first entry with the largest output; -1 for an empty sequence.
		/// </summary>
		public static int IndexWithMaxOutput<T>(this IEnumerable<T> items, Func<T, double> output)
		{
			int best = -1;
			double bestValue = double.NegativeInfinity;
			int index = 0;
			foreach (var item in items)
			{
				var value = output(item);
				if (best == -1 || value > bestValue)
				{
					best = index;
					bestValue = value;
				}
				index++;
			}
			return best;
		}

		/// <summary>
		/// Rows become columns; short rows are padded with getPadding() so every new row has an
		/// entry for each old row.
		/// </summary>
		public static List<List<T>> ListTranspose<T>(this IEnumerable<IEnumerable<T>> rows, Func<T> getPadding)
		{
			var rowLists = rows.Select(r => r.ToList()).ToList();
			int width = rowLists.Count == 0 ? 0 : rowLists.Max(r => r.Count);
			var result = new List<List<T>>();
			for (int column = 0; column < width; column++)
			{
				result.Add(rowLists.Select(r => column < r.Count ? r[column] : getPadding()).ToList());
			}
			return result;
		}

		/// <summary>
		/// Select that gives null for a null sequence.
		/// </summary>
		public static IEnumerable<TOut> SafeSelect<TIn, TOut>(this IEnumerable<TIn> items, Func<TIn, TOut> selector)
		{
			return items?.Select(selector);
		}

		public static T SafeFirstOrDefault<T>(this IEnumerable<T> items)
		{
			return items == null ? default(T) : items.FirstOrDefault();
		}

		/// <summary>
		/// The first mapped value that is not the special value, or the special value when all are.
		/// </summary>
		public static TOut Coalesce<TIn, TOut>(IEnumerable<TIn> items, Func<TIn, TOut> map, TOut specialValue)
		{
			return Coalesce(items, map, value => EqualityComparer<TOut>.Default.Equals(value, specialValue), () => specialValue);
		}

		/// <summary>
		/// The first mapped value that is not special; getDefaultValue runs only when all are.
		/// </summary>
		public static TOut Coalesce<TIn, TOut>(IEnumerable<TIn> items, Func<TIn, TOut> map, Predicate<TOut> valueIsSpecial, Func<TOut> getDefaultValue)
		{
			if (items != null)
			{
				foreach (var item in items)
				{
					var value = map(item);
					if (!valueIsSpecial(value))
					{
						return value;
					}
				}
			}
			return getDefaultValue();
		}

		/// <summary>
		/// The rows' entries one after another.
		/// </summary>
		public static IEnumerable<T> Flatten<T>(this IEnumerable<IEnumerable<T>> rows)
		{
			return rows.SelectMany(row => row);
		}

		/// <summary>
		/// f applied to every entry, keeping the rows.
		/// </summary>
		public static IEnumerable<IEnumerable<TOut>> NestedApply<TIn, TOut>(this IEnumerable<IEnumerable<TIn>> rows, Func<TIn, TOut> f)
		{
			return rows.Select(row => row.Select(f));
		}

		/// <summary>
		/// f applied to every entry, or null as soon as a result matches failure.
		/// </summary>
		public static IEnumerable<IEnumerable<TOut>> NestedApply<TIn, TOut>(this IEnumerable<IEnumerable<TIn>> rows, Func<TIn, TOut> f, Predicate<TOut> failure)
		{
			var result = new List<List<TOut>>();
			foreach (var row in rows)
			{
				var resultRow = new List<TOut>();
				foreach (var entry in row)
				{
					var value = f(entry);
					if (failure(value))
					{
						return null;
					}
					resultRow.Add(value);
				}
				result.Add(resultRow);
			}
			return result;
		}

		/// <summary>
		/// Runs the action on every entry.
		/// </summary>
		public static void NestedApply<T>(this IEnumerable<IEnumerable<T>> rows, Action<T> action)
		{
			foreach (var row in rows)
			{
				foreach (var entry in row)
				{
					action(entry);
				}
			}
		}

		/// <summary>
		/// Null stays null.
		/// </summary>
		public static List<List<T>> ToNestedList<T>(this IEnumerable<IEnumerable<T>> rows)
		{
			return rows?.Select(row => row.ToList()).ToList();
		}

		/// <summary>
		/// Each row's entries joined inside the parens, and the rows joined likewise: {{1,2},{3,4}}.
		/// </summary>
		public static string ToNestedCommaSeparatedList<T>(this IEnumerable<IEnumerable<T>> rows, Func<T, string> toString, string separator = ", ", ParenType parens = null)
		{
			return rows.ToCommaSeparatedList(row => row.ToCommaSeparatedList(toString, separator, parens), separator, parens);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Zenmerio.Common.Maths
{
	public static class IntAdditions
	{
		/// <summary>
		/// Splits total into count whole parts that differ by at most one, the larger parts
		/// first: 10 into 3 gives 4, 3, 3.
		/// </summary>
		public static List<int> SplitProportionally(int total, int count)
		{
			var weights = Enumerable.Repeat(1f, Math.Max(count, 0));
			return SplitProportionally(total, weights);
		}

		/// <summary>
		/// Splits total into whole parts proportional to the weights that add up exactly to total.
		/// Each part is rounded down and the units left over go to the parts that lost the most.
		/// On a tie the earlier part wins: 10 by weights 1, 3 (exactly 2.5 and 7.5) gives 3, 7.
		/// With a zero sum the parts are all 0.
		/// </summary>
		public static List<int> SplitProportionally(int total, IEnumerable<float> weights)
		{
			var w = weights.ToList();
			var sum = w.Sum();
			var result = new List<int>();
			if (w.Count == 0 || sum == 0)
			{
				result.AddRange(w.Select(x => 0));
				return result;
			}
			var exact = w.Select(x => total * x / sum).ToList();
			result.AddRange(exact.Select(x => (int)Math.Floor(x)));
			var remaining = total - result.Sum();
			var order = Enumerable.Range(0, w.Count).OrderByDescending(i => exact[i] - result[i]).ThenBy(i => i).ToList();
			for (int k = 0; k < remaining; k++)
			{
				result[order[k % order.Count]] += 1;
			}
			return result;
		}

		public static List<int> SplitProportionally(int total, IEnumerable<int> weights)
		{
			return SplitProportionally(total, weights.Select(x => (float)x));
		}

		/// <summary>
		/// Given widths are kept and the missing ones share what is left of total: 100 by null, 30,
		/// 20 gives 50, 30, 20. With none missing the weights are split proportionally.
		/// </summary>
		public static List<int> SplitProportionally(int total, IEnumerable<int?> weights)
		{
			var w = weights.ToList();
			var missing = w.Count(x => x == null);
			if (missing == 0)
			{
				return SplitProportionally(total, w.Select(x => (float)x.Value));
			}
			var shares = new Queue<int>(SplitProportionally(Math.Max(0, total - w.Sum(x => x ?? 0)), missing));
			return w.Select(x => x ?? shares.Dequeue()).ToList();
		}

		/// <summary>
		/// Invariant-culture parse; text that is no whole number gives null.
		/// </summary>
		public static int? TryParseQ(this string text)
		{
			int result;
			if (int.TryParse(text?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
			{
				return result;
			}
			return null;
		}

		public static int TryParse(string text, int fallback = 0)
		{
			return TryParseQ(text) ?? fallback;
		}

		/// <summary>
		/// The English ordinal suffix: 1 "st", 2 "nd", 3 "rd", 11 to 13 "th", 22 "nd".
		/// </summary>
		public static string NthSuffix(int n)
		{
			var lastTwo = Math.Abs(n) % 100;
			if (lastTwo >= 11 && lastTwo <= 13)
			{
				return "th";
			}
			switch (Math.Abs(n) % 10)
			{
				case 1: return "st";
				case 2: return "nd";
				case 3: return "rd";
				default: return "th";
			}
		}

		/// <summary>
		/// Greatest common divisor by Euclid; GCD(0, 0) is 0.
		/// </summary>
		/// <summary>
		/// value times factor, rounded, and at least minimum: 1080 by 0.14 with minimum 10 gives
		/// 151.
		/// </summary>
		public static int MultiplyAndRound(this int value, float factor, int minimum)
		{
			return Math.Max(minimum, (int)Math.Round(value * factor));
		}

		public static int GCD(int a, int b)
		{
			a = Math.Abs(a);
			b = Math.Abs(b);
			while (b != 0)
			{
				var t = a % b;
				a = b;
				b = t;
			}
			return a;
		}
	}
}

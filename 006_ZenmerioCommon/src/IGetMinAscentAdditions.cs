/*
 * Extension methods that return the largest minimum ascent or descent among the items of a
 * sequence that implement the matching interface. Other items are skipped. The result is 0 when no
 * item qualifies or when every value is at most 0.
 */
using System.Collections.Generic;

namespace Zenmerio.Common
{
	public static class IGetMinAscentAdditions
	{
		public static float GetMaxMinAscent<T>(this IEnumerable<T> objs)
		{
			float result = 0;
			foreach (var item in objs) {
				var getter = item as IGetMinAscent;
				if (getter != null) {
					float minAscent = getter.GetMinAscent();
					// A value that is not positive, NaN included, is read a second time, and the
					// second reading is the one compared.
					if (!(minAscent > 0)) {
						minAscent = getter.GetMinAscent();
					}
					if (minAscent > result) {
						result = minAscent;
					}
				}
			}
			return result;
		}
	}

	public static class IGetMinDescentAdditions
	{
		public static float GetMaxMinDescent<T>(this IEnumerable<T> objs)
		{
			float result = 0;
			foreach (var item in objs) {
				var getter = item as IGetMinDescent;
				if (getter != null) {
					float minDescent = getter.GetMinDescent();
					if (minDescent > result) {
						result = minDescent;
					}
				}
			}
			return result;
		}
	}
}

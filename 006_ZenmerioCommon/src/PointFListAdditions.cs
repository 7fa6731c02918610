/*
 * Averages a sequence of PointF values by summing them with Plus and scaling the sum by the
 * reciprocal of the count; PointFAdditions.NaN is returned when IsNullOrEmpty is true.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common
{
	public static class PointFListAdditions
	{
        public static PointF Average(this IEnumerable<PointF> enumerable)
        {
            PointF ret;
			if (enumerable.IsNullOrEmpty())
			{
				ret = PointFAdditions.NaN;
			}
			else
			{
                PointF sum = new PointF();
                // The count is a float, so 1 / count below is floating-point division rather than
                // integer division.
                float count = 0;
                foreach (var p in enumerable)
				{
                    sum = sum.Plus(p);
                    count++;
				}
                float factor = 1 / count;
                ret = sum.Times(factor);
            }
            return ret;
        }
    }
}

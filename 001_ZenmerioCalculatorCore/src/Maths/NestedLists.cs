using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Rows built from a flat list of entries, in row order.
    /// </summary>
    public static class NestedLists
    {
        /// <summary>
        /// n*n entries give n rows of n; any other count throws.
        /// </summary>
        public static List<List<T>> BuildSquare<T>(params T[] entries)
        {
            int order = (int)Math.Round(Math.Sqrt(entries.Length));
            if (order * order != entries.Length)
            {
                throw new ArgumentException("Not a square number of entries", nameof(entries));
            }
            return BuildRectangular(order, entries);
        }

        /// <summary>
        /// nRows rows of equal length; a count that nRows does not divide throws.
        /// </summary>
        public static List<List<T>> BuildRectangular<T>(int nRows, params T[] entries)
        {
            if (nRows <= 0 || entries.Length % nRows != 0)
            {
                throw new ArgumentException("Entries do not fill the rows", nameof(entries));
            }
            int nColumns = entries.Length / nRows;
            return Enumerable.Range(0, nRows).Select(r => entries.Skip(r * nColumns).Take(nColumns).ToList()).ToList();
        }
    }
}

/*
 * Precomputes a two-variable function f(x, y) over a grid of x and y samples and stores the
 * results as Outputs[xIndex][yIndex]. The grid can be refined later: InsertX and InsertY put a new
 * sample at its sorted position and evaluate f only for the new row or column, which keeps Outputs
 * aligned with XValues and YValues. Bounds, DX0 and DY0 read only the first, second and last
 * samples, so they rely on both lists staying in ascending order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Calculator.Core.Maths.GraphDrawing.Extras;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
    internal class FunctionValueCache
    {

        public Func<double, double, double> F { get; set; }

        public List<double> XValues { get; set; }

        public List<double> YValues { get; set; }

        public List<List<double>> Outputs { get; set; }

        /// <summary>
        /// Calls f once per (x, y) pair, so 3 x values and 4 y values make 12 calls. The lists are
        /// stored as given, so later inserts also change the caller's lists.
        /// </summary>
        public FunctionValueCache(Func<double, double, double> f, List<double> xValues, List<double> yValues)
        {
            F = f;
            XValues = xValues;
            YValues = yValues;
            var listOfLists = new List<List<double>>();
            Outputs = listOfLists;
            foreach (var x in xValues)
            {
                var innerList = new List<double>();
                foreach (var y in yValues)
                {
                    var output = f(x, y);
                    innerList.Add(output);
                }
                listOfLists.Add(innerList);
            }
        }

        /// <summary>
        /// Builds both sample lists with ListDoubleAdditions.EqualSpacedList, then fills the grid
        /// through the list constructor.
        /// </summary>
        public FunctionValueCache(Func<double, double, double> f, double xMin, double xMax, double yMin, double yMax, int xSegments, int ySegments)
            : this(f, ListDoubleAdditions.EqualSpacedList(xMin, xMax, xSegments),
                   ListDoubleAdditions.EqualSpacedList(yMin, yMax, ySegments))
        {
            
        }

        public RectangleD Bounds
        {
            get
            {
                var xValues = XValues;
                var yValues = YValues;
                // An empty axis gives RectangleD.NaN. Otherwise the first and last entries are
                // used as min and max, which is correct only while the lists are ascending.
                if (xValues.Count == 0 || yValues.Count == 0)
                {
                    return RectangleD.NaN;
                }
                var minX = xValues[0];
                var maxX = xValues.Last();
                var minY = yValues[0];
                var maxY = yValues.Last();
                var result = RectangleD.FromCoords(minX, minY, maxX, maxY);
                return result;
            }
        }

        public double DX0 {
            get
            {
                var xValues = XValues;
                // Fewer than two samples means there is no spacing, so the result is NaN. For x
                // values 0, 0.5, 1 the result is 0.5. Only the first gap is measured, so after
                // inserts it may not match the other gaps.
                if (xValues == null || xValues.Count < 2)
                {
                    return double.NaN;
                }
                var result = xValues[1] - xValues[0];
                return result;
            }
        }

        public double DY0
        {
            get
            {
                var yValues = YValues;
                if (yValues == null || yValues.Count < 2)
                {
                    return double.NaN;
                }
                var result = yValues[1] - yValues[0];
                return result;
            }
        }

        /// <summary>
        /// Scans linearly and returns how many entries are below insertMe, or -1 if an equal entry
        /// exists. For the list 1, 3, 5, the value 4 gives 2 and the value 3 gives -1. NaN is never
        /// less than or equal to any entry, so it gets the end index.
        /// </summary>
        private static int InsertionIndex(List<double> sortedList, double insertMe)
        {
            int insertAt = 0;
            foreach (var value in sortedList)
            {
                if (insertMe < value)
                {
                    break;
                }
                else if (insertMe == value)
                {
                    insertAt = -1;
                    break;
                }
                insertAt++;
            }
            return insertAt;
        }

        /// <summary>
        /// For a duplicate x this returns false and changes nothing. Otherwise x and a new row of
        /// f(x, y) go in at the same index, so row i still matches XValues[i].
        /// </summary>
        public bool InsertX(double x)
        {
            var xValues = XValues;
            int insertAt = InsertionIndex(xValues, x);
            if (insertAt < 0)
            {
                return false;
            }
            xValues.Insert(insertAt, x);
            var newOuter = new List<double>();
            Outputs.Insert(insertAt, newOuter);
            foreach (var y in YValues)
            {
                var output = F(x, y);
                newOuter.Add(output);
            }
            return true;
        }

        /// <summary>
        /// Duplicates are skipped silently because each insert's bool result is dropped.
        /// </summary>
        public void InsertX(List<double> xList)
        {
            foreach (var x in xList)
            {
                InsertX(x);
            }
        }

        /// <summary>
        /// Works like InsertX but for a column: every existing row gets f(x, y) inserted at the new
        /// y index.
        /// </summary>
        public bool InsertY(double y)
        {
            // YValues itself is inserted into here, so later inserts and lookups by y index
            // see the new y list.
            int index = InsertionIndex(YValues, y);
            if (index == -1)
            {
                return false;
            }
            YValues.Insert(index, y);
            int outerIndex = 0;
            var xValues = XValues;
            var f = F;
            foreach (var x in xValues)
            {
                var output = f(x, y);
                // Relies on Outputs holding one row per x, in the same order as XValues.
                Outputs[outerIndex].Insert(index, output);
                outerIndex++;
            }
            return true;
        }

        public void InsertY(List<double> yList)
        {
            foreach (var y in yList)
            {
                InsertY(y);
            }
        }

        /// <summary>
        /// There is no bounds check; an out-of-range index throws from List indexing.
        /// </summary>
        public double ValueAt(int xIndex, int yIndex)
        {
            var result = Outputs[xIndex][yIndex];
            return result;
        }

    }
}

/*
 * Extension methods that test whether a wrapped value is a list of doubles, or a rectangular list
 * of such lists, with an optional test applied to each entry. They also convert wrappers into
 * Math.NET dense vectors and matrices. IsDoubleMatrix supplies the row test, and IsMatrix checks
 * the shape and passes each row to that test.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using MathNet.Numerics.LinearAlgebra;
using static Zenmerio.Common.ComplexAdditions;
using static Zenmerio.Common.Maths.NumberFormatAdditions;
using static Zenmerio.Common.Maths.DisplayStrings.DecimalDisplayOptionsFactory;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    static class ListWrapperDoubleAdditions
    {
        /// <summary>
        /// A non-list returns false, and an empty list returns true because the loop never runs.
        /// The scan stops at the first entry that fails IsDouble with the given predicate, which
        /// may be null.
        /// </summary>
        public static bool IsDoubleVector(this IWrapper testMe, Predicate<double> predicate = null)
        {
            bool testResult = false;
            if (testMe is ListWrapper listWrapper)
            {
                testResult = true;
                foreach (var entry in listWrapper)
                {
                    testResult = entry.IsDouble(predicate);
                    if (!testResult)
                    {
                        break;
                    }
                }
            }
            return testResult;
        }

        public static bool IsMatrix<TEntry>(this IWrapper testMe, Predicate<TEntry> predicate, Func<ListWrapper, Predicate<TEntry>, bool> vectorPredicate)
        {
            // -1 marks that no row has been seen yet. The first row fixes the width, and each
            // later row must match it, so rows of 3, 3 and 2 entries fail at the third row. An
            // empty outer list passes, and so do rows of zero length.
            int rowLength = -1;
            bool testResult = false;
            if (testMe is ListWrapper listWrapper)
            {
                testResult = true;
                foreach (var row in listWrapper)
                {
                    // A row that isn't itself a list makes the whole test false.
                    var rowList = row.ToListWrapper();
                    if (rowList == null)
                    {
                        testResult = false;
                        break;
                    }
                    var count = rowList.Count;
                    if (rowLength == -1)
                    {
                        rowLength = count;
                    }
                    if (count != rowLength)
                    {
                        testResult = false;
                        break;
                    }
                    testResult = vectorPredicate(rowList, predicate);
                    if (!testResult)
                    {
                        break;
                    }
                }
            }
            return testResult;
        }

        /// <summary>
        /// Tests whether the parameter is a non-ragged List of List of double
        /// numbers such that the function returns true when applied to all
        /// entries.  This function may assume that the entries exist.
        /// </summary>
        /// <param name="testMe"><see cref="IWrapper"/> to be 
        /// tested</param>
        /// <param name="predicate">A predicate that returns true when its argument
        /// double satisfies any condition</param>
        /// <returns>True if testMe is a rectangular matrix with entries that
        /// satisfy the condition of the predicate.
        ///</returns>
        public static Boolean IsDoubleMatrix(this IWrapper testMe, Predicate<double> predicate)
        {
            // Adapts IsDoubleVector to the row test that IsMatrix expects, so each row must be all
            // doubles that satisfy the predicate.
            Func<ListWrapper, Predicate<double>, bool> vectorPredicate = (lw, p) => lw.IsDoubleVector(p);
            return IsMatrix(testMe, predicate, vectorPredicate);
        }

        public static Vector<Double> ToMathNetDoubleVector(this IWrapper convertMe, Boolean nullOnFailure)
        {
            // Returns null when the conversion yields null; otherwise builds a dense vector from
            // the converted doubles in order.
            var converted = convertMe.ToDoubleList(nullOnFailure);
            Vector<Double> result = null;
            if (converted != null)
            {
                result = Vector<double>.Build.DenseOfEnumerable(converted);
            }
            return result;
        }

        public static Matrix<Double> ToMathNetDoubleMatrix(this IWrapper convertMe, Boolean nullOnFailure)
        {
            // Each converted row becomes one matrix row, so the row lengths must agree for
            // DenseOfRows to build the matrix.
            var converted = convertMe.ToDoubleMatrix(nullOnFailure);
            Matrix<double> result = null;
            if (converted != null)
            {
                result = Matrix<double>.Build.DenseOfRows(converted);
            }
            return result;
        }

    }
}

/*
 * Offers shape tests and conversions for list wrappers treated as vectors and matrices of complex
 * numbers. Conversions go through ToComplexMatrix or ToComplexList and then into MathNet dense
 * vectors and matrices. The shape checks build on each other: IsComplexMatrix tests each row with
 * IsComplexVector, and the size checks call MatrixSize. IsComplexVector itself calls back into
 * IsComplexMatrix and MatrixSize to tell a one-row or one-column matrix apart from a plain vector.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Linq;
using Complex = System.Numerics.Complex;

namespace Zenmerio.Calculator.Core
{
    internal static class ListWrapperComplexAdditions
    {
        public static NRowsColumns MatrixSize(this IWrapper testMe)
        {
            // With true passed, a failed conversion gives null rather than an exception.
            var myConv = testMe.ToComplexMatrix(true);
            if (myConv == null)
            {
                return NRowsColumns.Invalid; //if we can't conver return invalid without throwing
            }
            int rows = myConv.Count;
            // The column count comes from the first row, and an empty matrix counts as 0 by 0.
            // Example: a 2x3 list gives (2,3).
            int cols = rows == 0 ? 0 : myConv[0].Count;
            return new NRowsColumns(rows, cols);         
        }

        /// <summary>
        /// Convert a matrix to an ordered set of integers that has the
        /// i-th term as the one we'd get if we look for the number
        /// of terms in the i-th
        /// successive substring chosen by brackets, provided they're all the same.
        /// E.g.
        /// 5x4 list of ground terms with each term being a list of length 7
        /// will return (5,4,7).
        /// A 5x(3 or 4) list wouldn't be convertible and so we'd return null.
        /// Something that isn't a list returns an empty IEnumerable dimension.
        /// </summary>
        /// <param name="testMe"></param>
        /// <returns></returns>
        public static IEnumerable<int> GetNestedListDimensions(this IWrapper testMe)
        {
            var lw = testMe as ListWrapper;
            if (lw == null)
            {
                // A non-list is a leaf and contributes no dimensions. An empty result therefore
                // means "not a list", not a failure.
                return Enumerable.Empty<int>();
            }
            IEnumerable<int> answer = null;
            
            foreach (var subList in lw) 
            {
                var res = subList.GetNestedListDimensions();
                // Null from any child means its own children's shapes disagreed, so the mismatch
                // is passed up unchanged.
                if (res == null)
                {
                    return null;
                }
                else if (answer == null)
                {
                    answer = res;
                }
                else if (!answer.EqualsEnumerable(res, (i, j ) => i == j))
                {
                    return null;
                }
            }

            if (answer != null)
            {
                int countIm = lw.Count;
                var listAnswer = answer.ToList();
                // The current list's length is put in front of its children's common shape.
                // Example: [[1,2],[3,4],[5,6]] gives [2] for each row and then [3,2] for the outer
                // list.
                listAnswer.Insert(0, countIm);
                return listAnswer;
            }
            // This is reached only for an empty list, which reports a single dimension of 0.
            return new List<int>(new[] { 0 });
        }

        /// <summary>
        /// Some extension methods that are good for operations on
        /// matrices and vectors.
        /// </summary>
        public static Vector<Complex> ToMathNetComplexVector(
            this IWrapper convertMe,
            bool rowOrColumnMatrixOK,
            bool nullOnFailure)
        {
            // When allowed, the matrix route is tried first, so a 1xN or Nx1 matrix is flattened
            // into a vector. Otherwise the wrapper falls through to a flat list conversion.
            if (rowOrColumnMatrixOK)
            {
                var mat = convertMe.ToMathNetComplexMatrix();
                if (mat != null)
                {
                    var vector = mat.ToRowOrColumnVector();
                    if (vector != null)
                    {
                        return vector;
                    }
                }
            }

            var list = convertMe.ToComplexList(nullOnFailure);
            if (list != null)
            {
                return Vector<Complex>.Build.DenseOfEnumerable(list);
            }
            return null;
        }

        public static Matrix<Complex> ToMathNetComplexMatrix(
            this IWrapper convertMe,
            bool nullOnFailure = true)
        {
            var list = convertMe.ToComplexMatrix(nullOnFailure);
            Matrix<Complex> returnMe = null;
            if (list != null)
            {
                returnMe = Matrix<Complex>.Build.DenseOfRows(list);
            }
            return returnMe;
        }

        public static FuzzyBool IsComplexVector(this IWrapper testMe, Predicate<Complex> restriction = null)
        {
            bool valid;
            // Every entry must be complex and meet the optional restriction. An empty list passes
            // this test.
            if (testMe is ListWrapper vector)
            {
                valid = true;
                foreach (var entry in vector)
                {
                    valid = Expressions.TreeTokens.IWrapperAdditions.IsComplex(entry, restriction);
                    if (!valid) { break; }
                }
            }
            else
            {
                valid = false;
            }
            FuzzyBool answer; 
            if(valid)
            {
                answer = FuzzyBool.True;
            }
            else
            {
                answer = FuzzyBool.False;
                // A failed flat test can still give Maybe, when the value is a complex matrix with
                // exactly one row or one column. Example: [[1],[2]] fails as a flat vector but is
                // 2x1, so it is Maybe.
                if(testMe.IsComplexMatrix(restriction))
                {
                    var dims = testMe.MatrixSize();
                    if (dims.NRows == 1 || dims.NColumns == 1)
                    {
                        answer = FuzzyBool.Maybe;
                    }

                }
            }
            return answer;
        }

        public static bool IsComplexMatrix(this IWrapper testMe, Predicate<Complex> predicate = null)
        {
            return ListWrapperDoubleAdditions.IsMatrix(
                testMe, predicate,
                (lw, p) => lw.IsComplexVector(p).IsTrue());
        }

        public static bool IsSquareComplexMatrix(this IWrapper testMe, Predicate<Complex> restrictionOnEntries = null)
        {
            var isLapack = testMe.IsComplexMatrix(restrictionOnEntries);
            bool isSquare = false;
            if (isLapack)
            {
                // The size is read only after the matrix check succeeds, so the result is false
                // for anything that is not a complex matrix.
                isSquare = testMe.MatrixSize().IsSquare;
            }

            return isSquare;
        }
    }
}

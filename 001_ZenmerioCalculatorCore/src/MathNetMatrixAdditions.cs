/*
 * Extends complex and generic MathNet matrices with shape tests, cofactors, products, rounding,
 * conversions and lookups. TryRoundErrors builds on RoundOff and Product to keep rounded matrices
 * only when they still reproduce a target. GetEigenvalueForEigenvector hands its work to the
 * complex vector FindMultiple.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Linq;
using Complex = System.Numerics.Complex;

namespace Zenmerio.Calculator.Core
{
    public static class MathNetMatrixAdditions
    {
        /// <summary>
        /// Compares the matrix with matrix[0, 0] times the identity within 1e-12; a non-square
        /// matrix returns false before any comparison.
        /// </summary>
        public static bool IsConstantMultipleOfIdentity(this Matrix<Complex> matrix)
        {
            int order = matrix.RowCount;

            if (matrix.ColumnCount == order)
            {
                if (matrix.AlmostEqual(matrix[0, 0] * Matrix<Complex>.Build.DenseIdentity(order), 1e-12))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each entry is (-1)^(i+j) times the determinant of the minor left after removing row i
        /// and column j. For [[a, b], [c, d]] the result is [[d, -c], [-b, a]], returned as nested
        /// lists row by row rather than as a Matrix.
        /// </summary>
        public static List<List<Complex>> CofactorMatrix(this Matrix<Complex> matrix)
        {
            int nRows = matrix.RowCount;
            int nColumns = matrix.ColumnCount;

            List<List<Complex>> cofactorMatrix = new List<List<Complex>>();

            for (int iRow = 0; iRow < nRows; iRow++)
            {
                List<Complex> rowOfCofactors = new List<Complex>();

                cofactorMatrix.Add(rowOfCofactors);

                for (int jColumn = 0; jColumn < nColumns; jColumn++)
                {
                    var minorMatrix = matrix.RemoveRow(iRow).RemoveColumn(jColumn);

                    var det = minorMatrix.Determinant();

                    int sign = ((iRow + jColumn) % 2 == 0) ? 1 : -1;

                    Complex cofactor = det * sign;

                    rowOfCofactors.Add(cofactor);
                }
            }

            return cofactorMatrix;
        }

        public static bool IsSquare<T>(this Matrix<T> matrix) where T : struct, IEquatable<T>, IFormattable
        {
            int nColumns = matrix.ColumnCount;
            int nRows = matrix.RowCount;

            return (nRows == nColumns);
        }

        internal static ListWrapper ToListWrapper(this Matrix<Complex> matrix)
        {
            return new ListWrapper(matrix);
        }

        public static bool IsEmpty<T>(this Matrix<T> matrix) where T : struct, IEquatable<T>, IFormattable
        {
            return ((matrix.RowCount == 0) || (matrix.ColumnCount == 0));
        }

        public static Matrix<Complex> RoundOff(this Matrix<Complex> matrix, double tolerance = 1e-12)
        {
            return matrix.Map(z => z.RoundSmallPartsToIntegers(tolerance));
        }

        /// <summary>
        /// Multiplies left to right, as list[0] * list[1] * ... in that order, since matrix
        /// products do not commute. A null or empty list gives null, and a one-element list returns
        /// that element itself.
        /// </summary>
        public static Matrix<Complex> Product(this List<Matrix<Complex>> list)
        {
            int nMatrices = list?.Count ?? 0;

            if (nMatrices == 0)
            {
                return null;
            }

            var result = list[0];

            for (int i = 1; i < nMatrices; i++)
            {
                result = result * list[i];
            }

            return result;
        }

        /// <summary>
        /// Rounds every matrix through RoundOff and keeps the rounded list only if the Frobenius
        /// norm of function(result) minus desiredResult grows by at most errorIncreaseTolerance.
        /// Otherwise it returns the original list. With no function supplied, the check uses
        /// Product.
        /// </summary>
        public static List<Matrix<Complex>> TryRoundErrors
            (
                this List<Matrix<Complex>> matrices,
                Matrix<Complex> desiredResult,
                double errorIncreaseTolerance = 1e-12,
                Func<List<Matrix<Complex>>, Matrix<Complex>> function = null
            )
        {
            if (function == null)
            {
                function = checkList => checkList.Product();
            }

            double frobeniusNorm = (function(matrices) - desiredResult).FrobeniusNorm();

            var roundedMatrices = matrices.Select(m => m.RoundOff()).ToList();


            if (((function(roundedMatrices) - desiredResult).FrobeniusNorm() <= (frobeniusNorm + errorIncreaseTolerance)))
            {
                return roundedMatrices;
            }

            return matrices;
        }

        /// <summary>
        /// A single-row matrix, including 1 by 1, gives its row; otherwise a single-column matrix
        /// gives its column. Any other shape gives null.
        /// </summary>
        public static Vector<Complex> ToRowOrColumnVector(this Matrix<Complex> matrix)
        {
            Vector<Complex> outV = null;
            if (matrix.RowCount == 1)
            {
                outV = matrix.Row(0);
            }
            else
            if (matrix.ColumnCount == 1)
            {
                outV = matrix.Column(0);
            }

            return outV;
        }

        /// <summary>
        /// NestedLists.BuildSquare arranges the flat entries into rows, which DenseOfRows then
        /// turns into a dense matrix.
        /// </summary>
        public static Matrix<T> BuildSquare<T>(params T[] entries) where T : struct, IEquatable<T>, IFormattable
        {
            List<List<T>> nested = NestedLists.BuildSquare(entries);

            return Matrix<T>.Build.DenseOfRows(nested);
        }

        public static Matrix<T> BuildRectangular<T>(int nRows, params T[] entries) where T : struct, IEquatable<T>, IFormattable
        {
            List<List<T>> nested = NestedLists.BuildRectangular(nRows, entries);

            return Matrix<T>.Build.DenseOfRows(nested);
        }

        /// <summary>
        /// Each row is formatted by the complex vector ToSpaceSeparatedString at four decimal
        /// places, and every line, the last included, ends with Environment.NewLine.
        /// </summary>
        public static string ToSpaceSeparatedString(this Matrix<Complex> matrix)
        {
            string output = "";

            foreach (var row in matrix.EnumerateRows())
            {
                string line = row.ToSpaceSeparatedString();
                output += line + Environment.NewLine;
            }

            return output;
        }

        /// <summary>
        /// Decodes the text into a token expression, evaluates it against the optional window, then
        /// converts the evaluated result into a real matrix.
        /// </summary>
        public static Matrix<double> DoubleMatrixFromString(string str, IGetWindowModel window = null)
        {
            var expression = TokenExpression.Decode(str);

            var evaluated = expression?.Evaluate(window);

            var matrix = evaluated.ToMathNetDoubleMatrix(true);

            return matrix;
        }

        /// <summary>
        /// Returns defaultValue for any row or column index outside the matrix instead of letting
        /// the indexer throw.
        /// </summary>
        public static T EntryOrDefault<T>(this Matrix<T> matrix, int rowIndex, int columnIndex, T defaultValue = default)
            where T : struct, IEquatable<T>, IFormattable
        {
            if ((rowIndex >= 0) && (rowIndex < matrix.RowCount) && (columnIndex >= 0) && (columnIndex < matrix.ColumnCount))
            {
                return matrix[rowIndex, columnIndex];
            }

            return defaultValue;
        }

        /// <summary>
        /// Computes A times v and takes the ratio of the result to v. For A = [[2, 0], [0, 3]] and
        /// v = (0, 1), A v = (0, 3), giving 3; a zero or NaN v gives NaN.
        /// </summary>
        public static Complex GetEigenvalueForEigenvector(this Matrix<Complex> matrix, Vector<Complex> vector)
        {
            Vector<Complex> multV = matrix * vector;

            return multV.FindMultiple(vector);
        }
    }
}

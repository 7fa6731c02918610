/*
 * Reduces a complex matrix toward reduced row echelon form one elementary operation at a time.
 * FindPivot locates the next column to work on, RRStep performs a single swap, scaling or
 * elimination there, and RRComplete repeats RRStep until no pivot is left. The in-place steps
 * write into the matrix that was passed in.
 */
using MathNet.Numerics.LinearAlgebra;
using System.Collections.Generic;
using System.Drawing;
using System.Numerics;

namespace Zenmerio.Calculator.Core
{
    public static class RowReduction
    {
        /// <summary>
        /// Walks the columns from left to right. nRrefColumns counts the leading columns that are
        /// already reduced, meaning the column's only nonzero entry is a single 1 in row
        /// nRrefColumns. The returned Point has X as the column and Y as the first nonzero row at
        /// or below nRrefColumns, or (-1, -1) when none remains.
        /// </summary>
        public static Point FindPivot(this Matrix<Complex> matrix, out int nRrefColumns)
        {
            int nRows = matrix.RowCount;
            int nColumns = matrix.ColumnCount;

            nRrefColumns = 0;

            Point point = new Point(-1, -1);

            for (int jColumn = 0; jColumn < nColumns; jColumn++)
            {
                int nOnes = 0;
                int nNotZeroOrOne = 0;

                int firstNotReducedRow = -1;

                for (int iRow = 0; iRow < nRows; iRow++)
                {
                    var entry = matrix[iRow, jColumn];

                    if (entry != 0)
                    {
                        if (entry == 1)
                        {
                            nOnes++;
                            if ((firstNotReducedRow == -1) && (iRow >= nRrefColumns))
                            {
                                firstNotReducedRow = iRow;
                            }
                        }
                        else
                        {
                            nNotZeroOrOne++;
                            if ((firstNotReducedRow == -1) && (iRow >= nRrefColumns))
                            {
                                firstNotReducedRow = iRow;
                            }
                        }
                    }
                }

                // A column whose nonzero entries all lie above row nRrefColumns leaves
                // firstNotReducedRow at -1 and is skipped. For [[1, 2], [0, 0]], column 0 counts
                // as reduced and column 1 is skipped, so the result is (-1, -1) with nRrefColumns
                // set to 1.
                if ((nOnes == 1) && (nNotZeroOrOne == 0) && (firstNotReducedRow == nRrefColumns))
                {
                    nRrefColumns++;
                }
                else
                {
                    if (firstNotReducedRow > -1)
                    {
                        point = new Point(jColumn, firstNotReducedRow);
                        break;
                    }
                }

                if (point.X != -1)
                {
                    break;
                }
            }

            return point;
        }

        /// <summary>
        /// Performs exactly one operation per call, and elementaryMatrix stays null only when
        /// FindPivot finds no pivot, which RRComplete treats as the end. For [[2, 4], [1, 3]], the
        /// first call divides row 0 by 2 to give [[1, 2], [1, 3]], and the next call subtracts row
        /// 0 from row 1 to give [[1, 2], [0, 1]].
        /// </summary>
        public static Matrix<Complex> RRStep(this Matrix<Complex> matrix, out Matrix<Complex> elementaryMatrix)
        {
            var pivot = matrix.FindPivot(out int nRRComplete);

            // result refers to the same matrix object, so the scaling and elimination branches
            // modify the caller's matrix; only the swap branch builds a new one.
            var result = matrix;

            elementaryMatrix = null;

            int col = pivot.X;

            int availableRow = pivot.Y;

            int nRows = matrix.RowCount;
            int nColumns = matrix.ColumnCount;

            if (col != -1)
            {
                var entry = matrix[availableRow, col];

                bool rowSwapNeeded = false;

                // A pivot of 1 found below row nRRComplete means that row holds 0 in this column,
                // so the pivot row is first swapped up into place.
                if (entry == 1)
                {
                    rowSwapNeeded = (matrix[nRRComplete, col] != 1);
                }

                if (rowSwapNeeded)
                {
                    elementaryMatrix = ElementaryMatrices.RowSwap(nRows, availableRow, nRRComplete);

                    result = elementaryMatrix.Multiply(matrix);
                }
                else if (entry == 1)
                {
                    // Clears only the first other row that holds a nonzero entry in this column,
                    // then stops; later calls clear the remaining rows.
                    for (int iRow = 0; iRow < nRows; iRow++)
                    {
                        var entryToClear = matrix[iRow, col];

                        if (iRow != availableRow)
                        {
                            if (entryToClear != 0.0)
                            {
                                elementaryMatrix = ElementaryMatrices.AddMultipleOfRowToRow(nRows, iRow, availableRow, entryToClear);

                                for (int jColumn = 0; jColumn < nColumns; jColumn++) 
                                {
                                    result[iRow, jColumn] = result[iRow, jColumn] - entryToClear * result[availableRow, jColumn];
                                }

                                break;
                            }
                        }
                    }
                }
                else
                {
                    // When the pivot is not 1, the whole pivot row is divided by it so that the
                    // next call finds a 1 there.
                    elementaryMatrix = ElementaryMatrices.MultiplyRowByScalar(nRows, availableRow, entry);

                    for (int jColumn = 0; jColumn < nColumns; jColumn++)
                    {
                        result[availableRow, jColumn] = result[availableRow, jColumn] / entry;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the elementary matrix from each step in order, then appends the final reduced
        /// matrix as the last element of the list.
        /// </summary>
        public static List<Matrix<Complex>> RRComplete(this Matrix<Complex> matrix)
        {
            List<Matrix<Complex>> matrices = new List<Matrix<Complex>>();

            bool rrFinished = false;

            Matrix<Complex> e;

            while (!rrFinished)
            {
                Matrix<Complex> cycledMatrix = matrix.RRStep(out e);

                if(e == null)
                {
                    matrices.Add(matrix);
                    rrFinished = true;
                }
                else
                {
                    matrices.Add(e);
                    matrix = cycledMatrix;
                }
            }

            return matrices;
        }
    }
}

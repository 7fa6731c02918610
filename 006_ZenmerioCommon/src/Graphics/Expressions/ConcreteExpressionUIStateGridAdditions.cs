using Zenmerio.Common.Debugging;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using Mat = MathNet.Numerics.LinearAlgebra.Matrix<double>;

namespace Zenmerio.Common.Graphics.Expressions
{
    /// <summary>
    /// Turns a grid's cells into a MathNet dense matrix of doubles of the same shape, read row by
    /// row.
    /// </summary>
    public static class ConcreteExpressionUIStateGridAdditions
    {
        public static Mat ToMathNetDoubleMatrix ( this ConcreteExpressionUIStateGrid grid )
        {
            int nRows = grid.NRows;
            int nColumns = grid.NColumns;
            List<List<double>> rows = new List<List<double>>();
            for (int iRow = 0; iRow < nRows; iRow++)
            {
                var currentRow = new List<double>();
                rows.Add(currentRow);
                for (int iColumn = 0; iColumn < nColumns; iColumn++)
                {
                    var state = grid.Entries[iRow][iColumn];
                    var getValue = state as IGetValue<double>;
                    // Cells that do not implement IGetValue<double> become NaN instead of failing.
                    // For example, a 2x2 grid with one text cell gives a matrix with one NaN.
                    double value = getValue != null ?  getValue.GetValue() : Double.NaN;
                    currentRow.Add(value);
                }
            }
            Mat result = Mat.Build.DenseOfRows(rows);
            return result;
        }
    }
}

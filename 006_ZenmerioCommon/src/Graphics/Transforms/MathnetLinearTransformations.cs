/*
 * Applies a MathNet matrix to a PointF as a two-element vector, and gives a NaN point for any
 * matrix without exactly 2 columns.
 */
using System.Drawing;
using MathNet.Numerics.LinearAlgebra;

namespace Zenmerio.Common.Graphics.Transforms
{
    public static class MathnetLinearTransformations
    {
        public static PointF Transform(this Matrix<double> matrix, PointF point)
        {
            PointF vector;
            if(matrix.ColumnCount == 2)
            {
                MathNet.Numerics.LinearAlgebra.Vector<double> varvector = point.ToMathnetVector();
                // For example, the matrix [[2,0],[0,3]] applied to (1,1) gives (2,3).
                vector = (matrix*varvector).FromDoubleEnumerable();
            }
            else
            {
                vector = PointFAdditions.NaN;
            }
            return vector;
        }
    }
}

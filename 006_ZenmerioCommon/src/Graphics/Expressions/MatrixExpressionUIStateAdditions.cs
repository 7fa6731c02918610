/*
 * Converts a matrix state to a MathNet double matrix by passing its content grid to the grid
 * extension.
 */
using Mat = MathNet.Numerics.LinearAlgebra.Matrix<double>;

namespace Zenmerio.Common.Graphics.Expressions
{
    public static class MatrixExpressionUIStateAdditions
    {
        public static Mat ToMathnetDoubleMatrix ( this MatrixExpressionUIState state )
        {
            return ConcreteExpressionUIStateGridAdditions.ToMathNetDoubleMatrix(state.ContentState);
        }
    }
}

using MathNet.Numerics.LinearAlgebra;
using System.Numerics;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Elementary matrices for doing common linear algebra operations
    /// on matrices or systems of equations.
    /// 
    /// <para>
    /// If multiplying on left, then the operation is the row operation.
    /// If multiplying on right, then the operation is the column operation.
    /// </para>
    /// </summary>
    public static class ElementaryMatrices
    {
        /// <summary>
        /// Builds an identity matrix of the given order with rows row1 and row2 exchanged. An index
        /// out of range, or equal indices, leaves the plain identity, so multiplying by it changes
        /// nothing.
        /// </summary>
        public static Matrix<Complex> RowSwap(int order, int row1, int row2)
        {
            var m = Matrix<Complex>.Build.DenseIdentity(order);

            if ((row1 >= 0) &&
                (row2 >= 0) &&
                (row1 < order) &&
                (row2 < order) &&
                (row1 != row2))
            {
                m[row1, row1] = 0;
                m[row2, row2] = 0;
                m[row1, row2] = 1;
                m[row2, row1] = 1;
            }

            return m;
        }

        /// <summary>
        /// Identity with the diagonal entry at rowIndex set to factor. An out-of-range index leaves
        /// the identity. A factor of zero gives a singular matrix.
        /// </summary>
        public static Matrix<Complex> MultiplyRowByScalar(int order, int rowIndex, Complex factor)
        {
            var m = Matrix<Complex>.Build.DenseIdentity(order);

            if ((rowIndex >= 0) && (rowIndex < order))
            {
                m[rowIndex, rowIndex] = factor;
            }

            return m;
        }

        /// <summary>
        /// Identity with multiple placed at (targetRow, sourceRow). On the left this adds multiple
        /// times sourceRow to targetRow. Equal or out-of-range rows leave the identity.
        /// </summary>
        public static Matrix<Complex> AddMultipleOfRowToRow(int order, int targetRow, int sourceRow, Complex multiple)
        {
            var m = Matrix<Complex>.Build.DenseIdentity(order);

            if ((targetRow >= 0) &&
                (sourceRow >= 0) &&
                (targetRow < order) &&
                (sourceRow < order) &&
                (targetRow != sourceRow))
            {
                m[targetRow, sourceRow] = multiple;
            }

            return m;
        }
    }
}

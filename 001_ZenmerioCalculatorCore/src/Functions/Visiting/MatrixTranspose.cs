/*
 * Transposes a matrix argument. The list is converted to a complex matrix, transposed, and wrapped
 * back into a list.
 */
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class MatrixTranspose :
        UnwrappingFunction {
        public override string GetVerb() {
            return "take the transpose of";
        }

        public override string FunctionName => "matrix transpose";

        public override string GetParserName() {
            return "T";
        }

        protected override void Fl(ListWrapper list) {
            // This conversion passes false, whereas the LU and cofactor conversions pass true.
            var matrix =
                list.ToMathNetComplexMatrix(false);
            // A null conversion produces a plain "Invalid matrix" error, and no transpose is
            // attempted.
            if (matrix == null) {
                this._SetError("Invalid matrix");
                return;
            }

            var transposedListWrapper =
                new ListWrapper(matrix.Transpose());

            this._SetResultWrapper(transposedListWrapper);
        }

        public override int MinimumNumberOfArguments => 1;
    }
}

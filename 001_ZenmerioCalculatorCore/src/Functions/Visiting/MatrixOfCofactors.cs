/*
 * Computes the matrix of cofactors. The argument list is converted to a complex matrix, the
 * cofactor matrix is computed, and the result is wrapped back into a list.
 */
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class MatrixOfCofactors :
        UnwrappingFunction {
        public override string GetVerb() {
            return "find the cofactors of";
        }

        public override string FunctionName => "matrix of cofactors";

        public override string GetParserName() {
            return "Cofactors";
        }

        protected override void Fl(ListWrapper list) {
            var matrix = list.ToMathNetComplexMatrix(true);
            // A failed conversion is reported as a nonsquare-matrix error, using the same wording
            // as GetVerb.
            if (matrix == null) {
                var error = ErrorMessages.NonsquareMatrixError("find the cofactors of");
                this._SetError(error);
                return;
            }

            // The complex cofactor matrix is wrapped as a ListWrapper, so the result has the same
            // nested-list form as the input.
            var matrixOut = new ListWrapper( matrix.CofactorMatrix());

            this._SetResultWrapper(matrixOut);
        }

        public override int MinimumNumberOfArguments => 1;
    }
}

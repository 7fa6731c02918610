/*
 * Factors a matrix argument with Math.NET's LU decomposition and returns the factors as a held
 * product. The list becomes a complex matrix, is factored, and the permutation factor is included
 * only when it is not the identity.
 */
using System.Collections.Generic;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Factorization;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Maths;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class LUFactorization : UnwrappingFunction {
        public override string FunctionName => "LU factorization";

        public override string GetParserName() {
            return "LU";
        }

        public override string GetVerb() {
            return "find the LU factorization";
        }

        public override int MinimumNumberOfArguments => 1;

        protected override void Fl(ListWrapper list) {
            var matrix = list.ToMathNetComplexMatrix(true);
            // A null conversion means the list is not a usable matrix, so an error is set and
            // nothing is factored.
            if (matrix == null) {
                this._SetInvalidMatrixError(list);
                return;
            }

            var lu = matrix.LU();
            var l = lu.L;
            var u = lu.U;

            var permutation = lu.P;

            List<Matrix<System.Numerics.Complex>> permutations;
            // With no row swaps the answer is two factors, L then U; otherwise the permutation,
            // turned into a complex matrix, comes first.
            if (permutation.IsIdentity()) {
                permutations = new List<Matrix<System.Numerics.Complex>>{ l, u };
            } else {
                var permutationMatrixPlease = permutation.ToComplexMatrix();
                permutations = new List<Matrix<System.Numerics.Complex>>{ permutationMatrixPlease, l, u };
            }

            // Each factor goes through error rounding at a 1e-12 tolerance, measured against the
            // original matrix, before being held as a product.
            var answer =
                Wrappers.HeldProduct(MathNetMatrixAdditions.TryRoundErrors(permutations,matrix,1e-12));

            this._SetResultWrapper(answer);
        }
    }
}

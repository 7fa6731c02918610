/*
 * Helpers for a Permutation: checking for the identity, and building a list of unit vectors or a
 * complex permutation matrix from it.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Complex;

namespace Zenmerio.Calculator.Core.Maths {
    static class PermutationAdditions {
        public static bool IsIdentity(this Permutation p) {
            int n = p.Dimension;
            // A permutation with dimension 0 has nothing to check, so it counts as the identity.
            for(int i =0; i<n; i++) {
                if (p[i] != i) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Entry i is the length-n unit vector at index p[i].
        /// </summary>
        public static ListWrapper ToListWrapper(this Permutation p) {
            int n = p.Dimension;
            return new ListWrapper(
                Enumerables.FromFunction<IWrapper>(n,
                i => ListWrappers.UnitVector(n, p[i])
                )
                );
        }


        public static Matrix<System.Numerics.Complex> ToComplexMatrix(this Permutation p) {
            int n = p.Dimension;

            // Starts from the complex identity and reorders its rows in place with MathNet's
            // PermuteRows.
            DenseMatrix identity = DenseMatrix.CreateIdentity(n);
            (identity as Matrix<System.Numerics.Complex>).PermuteRows(p);
            return identity;
        }


    }
}

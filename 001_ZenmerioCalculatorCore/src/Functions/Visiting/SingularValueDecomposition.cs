/*
 * Computes a singular value decomposition of a matrix given as a list and returns it as a held
 * product of the three factors, so U, W and VT stay separate rather than being multiplied back
 * together.
 */
using System.Collections.Generic;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Complex;
using MathNet.Numerics.LinearAlgebra.Factorization;
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    class SingularValueDecomposition : UnwrappingFunction
    {
        public override string FunctionName => "singular value decomposition";
        public override string GetParserName()
        {
            return "Svd";
        }

        public override string GetVerb()
        {
            return "compute the singular value decomposition";
        }

        protected override void Fl(ListWrapper list)
        {
            var matrix = list.ToMathNetComplexMatrix(true);
            // A list that does not convert to a complex matrix gives an error, and no
            // decomposition is attempted.
            if (matrix == null)
            {
                this._SetError("Invalid matrix");
                return;
            }

            // Passing true asks Math.NET to compute the singular vectors, which U and VT need in
            // addition to W.
            Svd<Complex> svd = matrix.Svd(true);
            var U = svd.U;
            var W = svd.W;
            var VT = svd.VT;
            // The factors are rounded with reference to the original matrix before being wrapped
            // as a held product in the order U, W, VT.
            var product = MathNetMatrixAdditions.TryRoundErrors(new List<Matrix<Complex>> {U, W, VT}, matrix)
                .HeldProduct();
            this._SetResultWrapper(product);
        }

        public override int MinimumNumberOfArguments => 1;
    }
}

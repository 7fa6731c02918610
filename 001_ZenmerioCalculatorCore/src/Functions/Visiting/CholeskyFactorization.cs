/*
 * Factors a Hermitian matrix A into L·Lᴴ using MathNet's Cholesky decomposition. The list is
 * converted to a complex matrix and checked for being Hermitian. The lower factor and its
 * conjugate transpose are then passed through TryRoundErrors against the original matrix with
 * tolerance 1e-12 and returned together as a held product.
 */
using System.Collections.Generic;
using MathNet.Numerics.LinearAlgebra;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common;
using Zenmerio.Common.Maths.Numbers;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Functions.Visiting 
{
    internal class CholeskyFactorization : UnwrappingFunction
    {
        public override string FunctionName => "Cholesky factorization";
        public override string GetParserName()
        {
            return "Cholesky";
        }

        public override string GetVerb()
        {
            return "find the Cholesky factorization";
        }
        
        protected override ErrorWrapper CreateErrorWrapper(int nVariables)
        {
            return
                new ErrorWrapper(
                    "Cholesky factorization input must be a Hermetian matrix (or a symmetric real matrix)."
                );
        }
        
        public override int MinimumNumberOfArguments => 1;

        protected override void Fl(ListWrapper list)
        {
            var matrix = list.ToMathNetComplexMatrix(true);
            if (matrix == null)
            {
                // A list that cannot be read as a matrix gets the invalid-matrix error instead of
                // the Hermitian message.
                _SetInvalidMatrixError(list);
                return;
            }

            IWrapper x;
            if (matrix.IsHermitian())
            {
                var lowerTri = matrix.Cholesky().Factor;
                // Lᴴ is the upper-triangular factor, so the pair multiplies back to A.
                var upperTri = lowerTri.ConjugateTranspose();
                x = Wrappers.HeldProduct(
                    new List<Matrix<Complex>> {lowerTri, upperTri}.TryRoundErrors(matrix, 1e-12, null));
            }
            else
            {
                // Non-Hermitian input, including a real non-symmetric matrix, gets the message
                // from CreateErrorWrapper.
                x = CreateErrorWrapper(1);
            }

            _SetResultWrapper(x);
        }
    }
}

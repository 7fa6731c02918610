/*
 * Finds the left eigenvectors of a square matrix given as a list. The Math.NET complex matrix is
 * transposed and eigen-decomposed, and the resulting eigenvector matrix is returned as a
 * ListWrapper.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.TreeTokens;
    using Expressions.Parser;

    class LeftEigenVectors : UnwrappingFunction
    {
        public override string GetVerb() => "Find the left Eigenvectors";

        public override string FunctionName => "left Eigenvectors";

        public override string GetParserName() => "LEigenVectors";

        protected override void Fl(ListWrapper list)
        {
            if (!list.IsSquareComplexMatrix())
            {
                _SetError(ErrorMessages.EigenvectorsNeedSquareMatrix);
            }
            var complexMatrix
                = list.ToMathNetComplexMatrix();
            // Conversion returns null for a list that is not a valid matrix, which ends evaluation
            // with an error.
            if (complexMatrix == null)
            {
                _SetError("Invalid matrix");
                return;
            }

            if (complexMatrix.IsSquare())
            {
                // A left eigenvector y satisfies yᵀA = λyᵀ, which is the same as Aᵀy = λy, so the
                // decomposition is taken on the transpose.
                var evd = complexMatrix.Transpose().Evd();

                var eigenVectors = evd.EigenVectors;

                var result = new ListWrapper(eigenVectors);

                _SetResultWrapper(result);
            }
            else
            {
                _SetError(ErrorMessages.EigenvectorsNeedSquareMatrix);
            }
        }
 
        public override int MinimumNumberOfArguments => 1;
    }
}

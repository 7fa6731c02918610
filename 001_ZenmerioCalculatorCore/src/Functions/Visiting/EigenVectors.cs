/*
 * Finds the eigenvectors of a square matrix given as a list. The list is converted to a Math.NET
 * complex matrix and eigen-decomposed, and the eigenvector matrix is wrapped back into a
 * ListWrapper as the result.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.TreeTokens;
    using Expressions.Parser;

    class EigenVectors : UnwrappingFunction
    {
        public override string GetVerb() => "Find the Eigenvectors";

        public override string FunctionName => "Eigenvectors";

        public override string GetParserName() => "Eigenvectors";

        public override int MinimumNumberOfArguments => 1;

        protected override void Fl(ListWrapper list)
        {
            if (!list.IsSquareComplexMatrix())
            {
                _SetError(ErrorMessages.EigenvectorsNeedSquareMatrix);
            }
            // A null conversion means the list could not be read as a matrix, so an error is set
            // and evaluation stops here.
            var complexMatrix
                = list.ToMathNetComplexMatrix();
            if (complexMatrix == null)
            {
                _SetError("Invalid matrix");
                return;
            }

            if (complexMatrix.IsSquare())
            {
                var evd = complexMatrix.Evd();

                var eigenVectors = evd.EigenVectors;

                var result = new ListWrapper(eigenVectors);

                _SetResultWrapper(result);
            }
            else
            {
                _SetError(ErrorMessages.EigenvectorsNeedSquareMatrix);
            }
        }
    }
}

/*
 * Finds the eigenvalues of a square matrix given as a list by converting it to a Math.NET complex
 * matrix and running its eigenvalue decomposition.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.TreeTokens;
    using MathNet.Numerics.LinearAlgebra;
    using Expressions.Parser;

    class Eigenvalues : UnwrappingFunction
    {
        public override string GetVerb() => "Find the Eigenvalues";

        public override string FunctionName => "Eigenvalues";

        public override string GetParserName() => "Eigenvalues";

        protected override void Fl(ListWrapper list)
        {
            if (!list.IsSquareComplexMatrix())
            {
                _SetError(ErrorMessages.EigenvaluesNeedSquareMatrix);
            }
            // Conversion returns null for a list that is not a valid matrix, which ends evaluation
            // with an error before any decomposition.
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

                var eigenValues = evd.EigenValues;

                // The eigenvalues arrive as a Math.NET complex vector and are wrapped as a column
                // vector, so an n×n input yields an n-row column.
                var result = ListWrapper.FromMathNetVector(eigenValues, VectorType.Column);

                _SetResultWrapper(result);
            }
            else
            {
                _SetError(ErrorMessages.EigenvaluesNeedSquareMatrix);
            }
        }

        public override int MinimumNumberOfArguments => 1;
    }
}

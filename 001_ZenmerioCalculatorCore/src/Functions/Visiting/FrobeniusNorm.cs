/*
 * Computes the Frobenius norm of a list read as a Math.NET complex matrix and sets the real-valued
 * norm as the result.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.TreeTokens;

    class FrobeniusNorm : UnwrappingFunction
    {
        protected override void Fl(ListWrapper list)
        {
            // A null matrix means the list is not a valid matrix, so the list is handed to the
            // error helper and no norm is computed.
            var matrix = list.ToMathNetComplexMatrix();
            if (matrix == null)
            {
                _SetInvalidMatrixError(list);
                return;
            }

            var result = matrix.FrobeniusNorm();

            _SetResult(result);
        }

        public override string FunctionName => "Frobenius norm";
        public override string GetParserName() => "frobenius";
        public override string GetVerb() => "find the Frobenius norm";
        public override string GetConjunction() => "of";

        public override int MinimumNumberOfArguments => 1;
    }
}

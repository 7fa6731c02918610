/*
 * Computes the infinity norm of a list read as a Math.NET complex matrix and sets the real-valued
 * norm as the function's result.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.TreeTokens;

    class InfinityNorm : UnwrappingFunction
    {
        protected override void Fl(ListWrapper list)
        {
            // A null matrix means the list is not a valid matrix, so the error helper receives the
            // list and no norm is computed.
            var matrix = list.ToMathNetComplexMatrix();
            if (matrix == null)
            {
                _SetInvalidMatrixError(list);
                return;
            }
            var result = matrix.InfinityNorm();

            _SetResult(result);
        }

        public override string FunctionName => "infinity norm";
        public override string GetParserName() => "InfinityNorm";
        public override string GetVerb() => "find the infinity norm";
        public override string GetConjunction() => "of";

        public override int MinimumNumberOfArguments => 1;
    }
}

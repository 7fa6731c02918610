/*
 * Computes the L2 norm of a list read as a Math.NET complex matrix and sets the real-valued norm
 * as the function's result.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.TreeTokens;

    class L2Norm : UnwrappingFunction
    {
        protected override void Fl(ListWrapper list)
        {
            // A null matrix means the list is not a valid matrix, so the error helper receives the
            // list and evaluation stops.
            var matrix = list.ToMathNetComplexMatrix();
            if (matrix == null)
            {
                _SetInvalidMatrixError(list);
                return;
            }
            var result = matrix.L2Norm();

            _SetResult(result);
        }

        public override string FunctionName => "L2 norm";
        public override string GetParserName() => "l2Norm";
        public override string GetVerb() => "find the L2 norm";
        public override string GetConjunction() => "of";
        public override int MinimumNumberOfArguments => 1;
    }
}

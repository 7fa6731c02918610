/*
 * Matrix function that finds the next pivot for row reduction. It returns the matrix with that
 * entry flagged, or a message when the matrix is already in reduced row echelon form.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
using MathNet.Numerics.LinearAlgebra;

namespace Zenmerio.Calculator.Core
{
    internal class RrPivot : UnwrappingFunction
    {
        public RrPivot() {}
        public override string FunctionName
        {
            get { return "Pivot for row reduction"; }
        }

        public override string GetParserName()
        {
            return "RrPivot";
        }

        public override int MinimumNumberOfArguments
        {
            get { return 1; }
        }

        protected override void Fl(ListWrapper list)
        {
            var matrix = list.ToMathNetComplexMatrix(true);
            // A list that cannot be read as a complex matrix sets an invalid-matrix error and
            // stops.
            if (matrix == null)
            {
                _SetInvalidMatrixError(list);
                return;
            }

            int pivotsSeen;
            var pivotPoint = RowReduction.FindPivot(matrix, out pivotsSeen);
            var y = pivotPoint.Y;
            var x = pivotPoint.X;
            // FindPivot signals that no pivot remains by returning row -1.
            if (y == -1)
            {
                _SetResultString("Matrix is in row reduced echelon form.");
                return;
            }

            // The flag is set on a new ListWrapper built from the input, found by row y and then
            // column x, with IsPivot set to true.
            var beMarked = new ListWrapper(list);
            var toMark = beMarked.Children[y] as ListWrapper;
            toMark[x].GetAttributes(true).HandleSetBoolAttribute("IsPivot", true);
            _SetResultWrapper(beMarked);
        }
    }
}

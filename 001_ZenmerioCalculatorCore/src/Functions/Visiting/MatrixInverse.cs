/*
 * Computes a matrix inverse by handing the argument list whole to ListWrapperMath.MatrixInverse.
 * Whatever that helper returns, including an error wrapper, becomes the result unchanged.
 */
using MathNet.Numerics.LinearAlgebra;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class MatrixInverse :
        UnwrappingFunction {
        public override string GetVerb() {
            return "take the inverse of";
        }

        public override string FunctionName => "matrix inverse";

        public override string GetParserName() {
            return "MInverse";
        }

        protected override void Fl(ListWrapper list) {
            // The result is assigned straight to _Result rather than through _SetResultWrapper, so
            // no further wrapping or checking happens here.
            var result = ListWrapperMath.MatrixInverse(list, true);
            this._Result = result;
        }

        public override int MinimumNumberOfArguments => 1;
    }
}

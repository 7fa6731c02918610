/*
 * Implements logical negation on numbers. Zero maps to 1 and every other value maps to 0, for both
 * real and complex input.
 */
using System.Numerics;
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class Not :
        UnwrappingFunction {
        protected override void Fx(double x) {
            // Only an exact 0 gives 1. Any nonzero value, including NaN because NaN == 0 is false,
            // gives 0.
            var notResult = x == 0
                ? 1d
                : 0d;
            this._SetResult(notResult);
        }

        protected override void Fz(System.Numerics.Complex z) {
            // A complex value gives 1 only when both its real and imaginary parts are zero, so
            // 0+1i gives 0.
            var notResult = z == 0
                ? 1d
                : 0d;
            this._SetResult(notResult);
        }

        public override string FunctionName => "not";

        public override string GetParserName() {
            return "Not";
        }

        /// <summary>
        /// The function is reported as possibly discontinuous, since its output jumps between 0 and
        /// 1.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.MaybeNotContinuous;
        }
    }
}

/*
 * Tests two values for inequality and returns 1 for unequal and 0 for equal. Doubles go through
 * the notEqual helper, while complex numbers and exact fractions are compared directly with ==.
 */
using System.Numerics;
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths.Numbers;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class NotEqual :
        UnwrappingFunction
    {
        protected override void Fxx(
            [NotNull] double x,
            [NotNull] double y)
        {
            var result =
                notEqual(x,y);
            this._SetResult(result);
        }

        protected override void Fzz(System.Numerics.Complex x, System.Numerics.Complex y) {
            // A complex pair counts as equal only when both the real and imaginary parts match
            // exactly. Equal pairs give 0 and any difference gives 1.
            var booleanResult = x == y
                ? 0d
                : 1d;
            this._SetResult(booleanResult);
        }

        protected override void Fff(Fraction<BigIntegerWrapper> x, Fraction<BigIntegerWrapper> y) {
            // The fraction comparison uses the Fraction == operator. The result is still a double
            // 0 or 1, not a fraction.
            var booleanResult = x == y
                ? 0d
                : 1d;
            this._SetResult(booleanResult);
        }

        public override string FunctionName => "not equal";

        public override string GetParserName() {
            return "NEq";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            // BooleanOpen is the continuity type reported for every argument.
            return ContinuityType.BooleanOpen;
        }
    }
}

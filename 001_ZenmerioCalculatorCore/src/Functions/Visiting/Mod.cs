/*
 * Computes a remainder. The double path goes straight to the mod helper, while exact fractions are
 * checked for a zero or NaN divisor before Fraction.Mod runs with its flag set to true.
 */
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class Mod :
        UnwrappingFunction
    {
        protected override void Fxx(double x, double y) {
            var result = mod(x, y);
            this._SetResult(result);
        }

        protected override void Fff(Fraction<BigIntegerWrapper> x, Fraction<BigIntegerWrapper> y) {
            // A zero divisor gives a "Division by Zero" error rather than a numeric result.
            if (y.IsZero()) {
                this._SetError("Division by Zero");
            } else if (y.IsNaN()) {
                // A NaN divisor gives NaN without calling Fraction.Mod.
                this._SetResultWrapper(Wrapper.NaN);
            } else {
                // The true flag is the only difference from ModPos, which passes false to the same
                // call.
                var result = Fraction<BigIntegerWrapper>.Mod(x,y,true);
                this._SetResult(result);
            }
        }

        public override string FunctionName => "mod";

        public override string GetParserName() {
            return "Mod";
        }

        /// <summary>
        /// The function is reported as possibly discontinuous in every argument.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.MaybeNotContinuous;
        }
    }
}

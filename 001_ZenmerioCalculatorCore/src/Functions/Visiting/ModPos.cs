/*
 * Computes the remainder variant that uses the modPos helper for doubles and Fraction.Mod with its
 * flag set to false for exact fractions. The divisor is checked for zero or NaN first.
 */
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class ModPos :
        UnwrappingFunction 
    {
        protected override void Fxx(
            double x,
            double y)
        {
            var result = modPos(x, y);
            this._SetResult(result);
        }

        protected override void Fff(Fraction<BigIntegerWrapper> x, Fraction<BigIntegerWrapper> y) {
            // A zero divisor gives a "Division by Zero" error, and Fraction.Mod is never reached.
            if (y.IsZero()) {
                this._SetError("Division by Zero");
            } else if (y.IsNaN()) {
                // A NaN divisor gives a NaN result directly.
                this._SetResultWrapper(Wrapper.NaN);
            } else {
                // Passing false here, where Mod passes true, is the only thing that separates the
                // two fraction paths.
                var result = Fraction<BigIntegerWrapper>.Mod(x,y,false);
                this._SetResult(result);
            }
        }

        public override string FunctionName => "modPos";

        public override string GetParserName() {
            return "ModPos";
        }

        /// <summary>
        /// The function is reported as possibly discontinuous in every argument.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.MaybeNotContinuous;
        }
    }
}

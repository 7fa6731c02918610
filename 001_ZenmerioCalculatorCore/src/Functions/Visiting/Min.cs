/*
 * Returns the smaller of two arguments. Doubles go through the min helper, and fraction pairs are
 * compared exactly with Fraction.Min.
 */
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths.Numbers;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class Min : UnwrappingFunction {
        protected override void Fxx(double x, double y) {
            var result = min(x, y);
            this._SetResult(result);
        }

        /// <summary>
        /// Two fractions give an exact fraction result, so 1/3 and 2/7 give 2/7.
        /// </summary>
        protected override void Fff(Fraction<BigIntegerWrapper> x, Fraction<BigIntegerWrapper> y) {
            var result = Fraction<BigIntegerWrapper>.Min(x, y);
            this._SetResult(result);
        }

        public override string FunctionName => "min";

        public override string GetParserName() {
            return "Min";
        }

        /// <summary>
        /// The function is reported as continuous in every argument position.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.Continuous;
        }
    }
}

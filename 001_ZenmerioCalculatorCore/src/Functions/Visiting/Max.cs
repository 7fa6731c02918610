/*
 * Returns the larger of two arguments. Doubles use the max helper, and pairs of big-integer
 * fractions are compared exactly through Fraction.Max.
 */
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class Max : UnwrappingFunction {
        protected override void Fxx(double x, double y) {
            var result = max(x, y);
            this._SetResult(result);
        }

        /// <summary>
        /// With two fraction arguments, the result stays an exact fraction, so 1/3 and 2/7 give 1/3
        /// with no conversion to double.
        /// </summary>
        protected override void Fff(Fraction<BigIntegerWrapper> x, Fraction<BigIntegerWrapper> y) {
            var result = Fraction<BigIntegerWrapper>.Max(x, y);
            this._SetResult(result);
        }

        public override string FunctionName => "max";

        public override string GetParserName() {
            return "Max";
        }

        /// <summary>
        /// The function is reported as continuous in every argument, whatever the index or argument
        /// count.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.Continuous;
        }
    }
}

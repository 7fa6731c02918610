/*
 * Computes the logarithm of the second argument in the base given by the first. Integer and
 * fraction inputs try for an exact integer exponent first and fall back to floating point, and the
 * partial derivatives are built as expression trees.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class LogBase : UnwrappingFunction {
        /// <summary>
        /// Tries the exact path first: when IsPowerOfPositive succeeds, its out exponent becomes
        /// the integer result. For LogBase(2, 8) that gives 3, and any other pair falls back to
        /// FViaDouble.
        /// </summary>
        public override void FBigBig(System.Numerics.BigInteger x, System.Numerics.BigInteger y) {
            int itsPower;
            if (Zenmerio.Common.Maths.BigIntegerAdditions.IsPowerOfPositive(y, x, out itsPower)) {
                this._SetResult(itsPower);
            } else {
                this.FViaDouble(x, y);
            }
        }

        public override void FBigf(
            System.Numerics.BigInteger x,
            Fraction<BigIntegerWrapper> y)
        {
            // Simplifying first lets 4/2 take the integer path as 2, and lets 2/8 take the
            // reciprocal path as 1/4.
            var ySimplified = y.Simplify();
            if (ySimplified.Denominator.IsOne()) {
                this.FBigBig(x, ySimplified.Numerator.GetPayload());
            } else if (ySimplified.Numerator.IsOne()) {
                this.FBigBig(x, ySimplified.Denominator.GetPayload());
                var result = this.GetResult();
                var otherResult = FunctionLookups.Negation().F1(result);
                // The negated result is cloned before it is stored back as this function's result.
                this._SetResultWrapper(otherResult.CloneIWrapper());
            } else {
                this.FViaDouble(x, y);
            }
        }

        /// <summary>
        /// Change of base: ln(input) / ln(base). For example, base 10 and input 1000 give about
        /// 6.9078 / 2.3026 = 3.
        /// </summary>
        protected override void Fxx(double theBase, double input) {
            var lnTheBase = FunctionImplementations.ln(theBase);
            var lnInput = FunctionImplementations.ln(input);
            var result = lnInput / lnTheBase;
            this._SetResult(result);
        }

        public override string FunctionName => "logBase";

        public override string GetParserName() {
            return "LogBase";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.Continuous;
        }

        public override IWrapper PartialDerivativeInternal(int argIndex, ListWrapper wrappedArgs) {
            if (wrappedArgs.Count == 2) {
                // The derivative with respect to the base b of ln(x)/ln(b) is -ln(x) / (b·ln(b)²).
                // The code builds exactly that tree from the two wrapped arguments.
                if (argIndex == 0) {
                    return
                        FunctionWrappers.Negate(FunctionWrappers.Product(
                            FunctionWrappers.NaturalLog(wrappedArgs[1]),
                            FunctionWrappers.Inverse(
                                FunctionWrappers.Product(
                                    wrappedArgs[0],
                                    FunctionWrappers.Product(
                                        FunctionWrappers.NaturalLog(wrappedArgs[0]),
                                        FunctionWrappers.NaturalLog(wrappedArgs[0]))))));
                }

                // The derivative with respect to the input x is 1 / (x·ln(b)).
                return
                    FunctionWrappers.Inverse(
                        FunctionWrappers.Product(
                            wrappedArgs[1],
                            FunctionWrappers.NaturalLog(wrappedArgs[0])));
            }

            // Any argument count other than two is handled by the base implementation.
            return base.PartialDerivativeInternal(argIndex, wrappedArgs);
        }
    }
}

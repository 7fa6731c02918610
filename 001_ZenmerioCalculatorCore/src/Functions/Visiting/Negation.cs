/*
 * Implements unary negation, written as a prefix "-" operator, for big integers, exact fractions,
 * doubles and complex numbers. The derivative is always -1 and the significant figures match the
 * input. The identity is 0 and arguments may be sorted.
 */
using System.Numerics;
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class Negation :
        UnwrappingFunction,
        IPrefixOperatorFormat
    {
        protected override void FBig(BigInteger big) {
            var result = -big;
            this._SetResult(result);
        }

        /// <summary>
        /// d(-x)/dx is -1 whatever the index or the arguments.
        /// </summary>
        public override IWrapper PartialDerivativeInternal(int argIndex, ListWrapper wrappedArgs) {
            return Wrappers.BigInteger(-1);
        }

        /// <summary>
        /// Only the numerator is negated and the denominator is kept, so -3/4 becomes 3/4 without
        /// any re-simplifying step.
        /// </summary>
        protected override void Ff(Fraction<BigIntegerWrapper> f) {
            var negatedNumerator = f.Numerator.GetNegation();
            this._SetResultFraction(negatedNumerator, f.Denominator);
        }

        /// <summary>
        /// Negation cannot change precision, so the input's sig-fig count is passed through
        /// unchanged.
        /// </summary>
        protected override int GetNSigFigsForResult(SigFigDouble x, double output) {
            return x.SigFigs;
        }

        protected override void Fx(double x) {
            var result = -x;
            this._SetResult(result);
        }

        protected override void Fz(System.Numerics.Complex z) {
            var result = -z;
            this._SetResult(result);
        }

        public override string FunctionName => "negation";

        public override string GetParserName() {
            return "Negate";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.Continuous;
        }

        public string GetPrefixOperatorName() {
            return "-";
        }

        /// <summary>
        /// The identity element is the big integer 0.
        /// </summary>
        public override IWrapper Identity =>
            new BigIntegerWrapper(0);

        public override bool CanSortArguments => true;
    }
}

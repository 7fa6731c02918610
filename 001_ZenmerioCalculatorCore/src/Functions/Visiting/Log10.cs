/*
 * Computes base-10 logarithms for BigIntegers, doubles and complex values. The result carries the
 * input's significant figures, and the derivative is built symbolically from wrappers.
 */
using System.Numerics;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Zenmerio.Common;
    using Expressions.Parser;
    using Expressions.TreeTokens;
    using Zenmerio.Common.Maths;

    class Log10 : UnwrappingFunction
    {
        protected override void FBig(BigInteger big)
        {
            // Exact powers of ten give their exponent directly, so 1000 yields 3 rather than a
            // rounded floating-point log. Other positive values use BigInteger.Log10.
            if (big.IsPowerOfPositive((BigInteger) 10, out var inNumber))
            {
                _SetResult(inNumber);
            }
            else if (big > 0)
            {
                double result = BigInteger.Log10(big);
                _SetResult(result);
            }
        }

        protected override void Fx(double x)
        {
            double d = FunctionImplementations.log(x);
            _SetResult(d);
        }

        /// <summary>
        /// The result carries as many significant figures as the input x.
        /// </summary>
        protected override int GetNSigFigsForResult(Common.Maths.SigFigDouble x, double output)
        {
            return x.SigFigs;
        }

        public static System.Numerics.Complex Sz(System.Numerics.Complex z)
        {
            return System.Numerics.Complex.Log10(z);
        }

        protected override void Fz(System.Numerics.Complex z)
        {
            var output = Sz(z);
            _SetResult(output);
        }

        public override string FunctionName => "log base 10";

        public override string GetParserName() => "Log";

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.Continuous;
        }

        /// <summary>
        /// Returns log10(e) divided by the argument, since d/dx log10 x = 1/(x ln 10) = log10(e)/x.
        /// </summary>
        public override IWrapper Derivative(IWrapper arg)
        {
            return FunctionWrappers.Divide(
                FunctionWrappers.Log10(Wrappers.E),
                arg);
        }
    }
}

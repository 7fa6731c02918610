/*
 * Computes the natural logarithm for doubles, BigIntegers and complex numbers. The result keeps
 * the input's significant figures, and the derivative is built as a wrapper over the argument.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.TreeTokens;

    class Ln : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            double d = FunctionImplementations.ln(x);
            _SetResult(d);
        }

        protected override void FBig(BigInteger big)
        {
            // Positive BigIntegers use BigInteger.Log, which handles values too large for a
            // double. Zero and negatives are cast and sent down the double path.
            if (big > 0)
            {
                double result = BigInteger.Log(big);
                _SetResult(result);
            }
            else
            {
                Fx((double)big);
            }
        }

        /// <summary>
        /// The result carries as many significant figures as the input x.
        /// </summary>
        protected override int GetNSigFigsForResult(Common.Maths.SigFigDouble x, double output)
        {
            return x.SigFigs;
        }

        /// <summary>
        /// Complex.Log returns the principal branch, so Sz(-1) gives πi.
        /// </summary>
        public static System.Numerics.Complex Sz(System.Numerics.Complex z)
        {
            return System.Numerics.Complex.Log(z);
        }

        protected override void Fz(System.Numerics.Complex z)
        {
            var output = Sz(z);
            _SetResult(output);
        }

        public override string FunctionName => "natural log";
        public override string GetParserName() => "ln";

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.Continuous;
        }

        /// <summary>
        /// The derivative of ln x is 1/x, expressed here through FunctionWrappers.Inverse applied
        /// to the argument.
        /// </summary>
        public override IWrapper Derivative(IWrapper arg)
        {
            return FunctionWrappers.Inverse(arg);
        }
    }
}

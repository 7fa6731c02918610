/*
 * Computes the greatest common divisor. Doubles go through FunctionImplementations.gcd, while two
 * BigIntegers use BigInteger.GreatestCommonDivisor exactly, so 36 and 48 give 12. Continuity is
 * reported as maybe not continuous.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using System.Numerics;
    using Expressions.Parser;

    class GCD : UnwrappingFunction
    {
        protected override void Fxx(double x, double y)
        {
            double d = FunctionImplementations.gcd(x, y);
            _SetResult(d);
        }

        public override void FBigBig(BigInteger x, BigInteger y)
        {
            BigInteger gcd = BigInteger.GreatestCommonDivisor(x, y);
            _SetResult(gcd);
        }

        public override string FunctionName => "gcd";
        public override string GetParserName() => "GCD";

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.MaybeNotContinuous;
        }
    }
 }

/*
 * Computes the least common multiple. Doubles go through FunctionImplementations.lcm, and
 * BigIntegers use x·y divided by their gcd, so 4 and 6 give 24/2 = 12.
 */
using System.Numerics;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.Parser;

    class LCM : UnwrappingFunction
    {
        protected override void Fxx(double x, double y)
        {
            double FX = FunctionImplementations.lcm(x, y);
            _SetResult(FX);
        }

        public override string FunctionName => "lcm";
        public override string GetParserName() => "lcm";

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.MaybeNotContinuous;
        }

        public override void FBigBig(BigInteger x, BigInteger y)
        {
            BigInteger result;
            // The both-zero case is handled first because the gcd of 0 and 0 is 0, and BigInteger
            // division by zero would throw.
            if (x == 0 && y == 0) result = 0;
            else result = x * y / BigInteger.GreatestCommonDivisor(x, y);
            
            _SetResult(result);
        }
    }
}

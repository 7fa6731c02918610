/*
 * Computes binomial coefficients. Integer pairs use an exact multiplicative loop when the
 * estimated size of the answer is modest, and otherwise the base handling. Real pairs go to
 * FunctionImplementations.comb.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class Comb : UnwrappingFunction
    {
        public static BigInteger ApproximateNumberOfDigits(BigInteger x, BigInteger y)
        {
            // Mirrors x! / (y!·(x−y)!) by subtracting the size estimates of the two denominator
            // factorials from that of the numerator.
            return
                Fact.ApproxBinaryDigits(x) - Fact.ApproxBinaryDigits(y) -
                Fact.ApproxBinaryDigits(x - y);
        }
        public override void FBigBig(BigInteger x, BigInteger y)
        {
            // Larger cases, including x <= y and a negative y, go to the base handling.
            if (
                (y >= 0) && (x > y) && 
                ApproximateNumberOfDigits(x, y) < 100_000
            )
            { 
                // Uses C(x, y) = C(x, x−y) to shorten the loop; e.g. C(10, 8) runs as C(10, 2).
                if (y > (x / 2))
                {
                    y = (x - y);
                }
                var r = (BigInteger) 1;
                for (var i = (BigInteger) 0; i < y; i++)
                {
                    r *= (x - i);
                    // After step i, r equals C(x, i+1), so the division is exact; for x=5, y=2, r
                    // goes 5/1 = 5, then 20/2 = 10.
                    r = (r / (i + 1));
                }
                _SetResult(r);
                return;
            }
            base.FBigBig(x, y);
        }
        protected override void Fxx(double x, double y)
        {
            var result = FunctionImplementations.comb(x, y);
            _SetResult(result);
        }

        public override string FunctionName => "comb";

        public override string GetParserName()
        {
            return "Comb";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.MaybeNotContinuous;
        }
    }
}

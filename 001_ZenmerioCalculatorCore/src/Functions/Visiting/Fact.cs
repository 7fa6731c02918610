/*
 * Computes factorials in two ways. BigInteger inputs are multiplied out exactly: negatives give
 * NaN, and inputs whose result would be too large are reported as infinite. Double inputs go to
 * FunctionImplementations.fact.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using System.Numerics;
    using Expressions.Parser;

    class Fact : UnwrappingFunction
    {
        /// <summary>
        /// Estimates the bit length of n! as n(ln n − 1) divided by LnTwo. Inputs of 10 or less
        /// return 1.
        /// </summary>
        public static BigInteger ApproxBinaryDigits(BigInteger n)
        {
            var estimate = BigInteger.One;
            if (n > 10)
                if (n <= int.MaxValue)
                {
                    var logged = BigInteger.Log(n);
                    estimate = (BigInteger) ((int) n*(logged - 1)/ FunctionImplementations.LnTwo);
                }
                else
                {
                    // Beyond int range, the log factor is scaled by 10^12 into a long, so the
                    // multiplication by n stays in exact BigInteger arithmetic and is then divided
                    // back out.
                    var logApprox = BigInteger.Log(n) - 1.0;

                    long MAX = 1000000000000;
                    var logApproxScaled = (long) ((MAX*logApprox)/FunctionImplementations.LnTwo);

                    estimate = n*logApproxScaled/MAX;
                }

            return estimate;
        }

        protected override void FBig(BigInteger big)
        {
            if (big < 0)
            {
                _SetResult(double.NaN);
                return;
            }

            if (big > 100000)
            {
                _SetInfiniteResult();
                return;
            }

            int n = (int) big;

            
            // Inputs up to 100000 pass the first guard, so this estimate also rejects those whose
            // factorial would need more than 100000 bits.
            if(ApproxBinaryDigits(n) > 100000)
            {
                _SetInfiniteResult();
                return;
            }

            BigInteger fact = BigInteger.One;

            for (int i = 1; i <= n; i++)
            {
                fact *= i;
            }

            _SetResult(fact);
        }

        protected override void Fx(double x)
        {
            double d = FunctionImplementations.fact(x);
            _SetResult(d);
        }

        public override string FunctionName => "factorial";
        public override string GetParserName() => "fact";

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.MaybeNotContinuous;
        }
    }
}

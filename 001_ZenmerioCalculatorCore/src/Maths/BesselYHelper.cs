using System;
using SysComp = System.Numerics.Complex;

namespace Zenmerio.Calculator.Core.Maths
{
    /// <summary>
    /// The two sums of the series for Y_n of integer order n >= 0,
    /// Y_n(x) = 2/π J_n(x) (ln(x/2) + γ) - FirstSum/π + SecondSum/π.
    /// </summary>
    internal static class BesselYHelper
    {
        private const int MaxTerms = 500;

        /// <summary>
        /// Σ_{k=0}^{n-1} (n-k-1)!/k! (x/2)^(2k-n); zero for n = 0.
        /// </summary>
        public static SysComp FirstSum(int n, SysComp x)
        {
            var half = x / 2;
            var sum = SysComp.Zero;
            for (var k = 0; k < n; k++)
            {
                sum += Factorial(n - k - 1) / Factorial(k) * SysComp.Pow(half, 2 * k - n);
            }
            return sum;
        }

        /// <summary>
        /// -Σ_{k>=0} (-1)^k (H_k + H_(n+k)) (x/2)^(2k+n) / (k! (n+k)!), with H the harmonic numbers;
        /// summed until the terms no longer change the sum.
        /// </summary>
        public static SysComp SecondSum(int n, SysComp x)
        {
            var half = x / 2;
            var quarterSquare = half * half;
            // (x/2)^n / n!, the k = 0 power term; each next term takes -(x/2)^2 / ((k+1)(n+k+1)).
            var power = SysComp.Pow(half, n) / Factorial(n);
            var harmonicK = 0d;
            var harmonicNK = 0d;
            for (var j = 1; j <= n; j++)
            {
                harmonicNK += 1d / j;
            }
            var sum = SysComp.Zero;
            for (var k = 0; k < MaxTerms; k++)
            {
                var term = (harmonicK + harmonicNK) * power;
                var previous = sum;
                sum -= term;
                if (k > 0 && sum == previous)
                {
                    break;
                }
                harmonicK += 1d / (k + 1);
                harmonicNK += 1d / (n + k + 1);
                power *= -quarterSquare / ((k + 1d) * (n + k + 1d));
            }
            return sum;
        }

        private static double Factorial(int n)
        {
            var result = 1d;
            for (var i = 2; i <= n; i++)
            {
                result *= i;
            }
            return result;
        }
    }
}

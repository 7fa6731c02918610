/*
 * Computes permutations, n!/(n−k)!. Big integers get an exact product when the size guard passes,
 * and doubles go to the perm helper. TryBigBig is a static, non-storing form of the same product,
 * while FBigBig stores the result, marks oversized cases as infinite, and defers n < k to the base
 * class.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting {
    internal class Perm :
        UnwrappingFunction
    {
        public static bool TryBigBig(BigInteger n, BigInteger k, out BigInteger result) {
            // The guard requires n ≥ k and a difference in approximate binary digits below 100000,
            // which bounds the work before the product loop runs.
            if (n >= k && Fact.ApproxBinaryDigits(n) - Fact.ApproxBinaryDigits(k) < 100000) {
                result = 1;
                // The product runs from n−k+1 up to n, so n=5 and k=2 gives 4·5 = 20. For k=0 the
                // loop is empty and the result is 1.
                for (var i = n - k + 1; i <= n; i++) {
                    result = result * i;
                }

                return true;
            } else {
                // When the guard fails, the result is default(BigInteger), which is 0, and false
                // is returned.
                result = default(BigInteger);
                return false;
            }
        }

        public override void FBigBig(BigInteger n, BigInteger k) {
            if (n >= k) {
                if (Fact.ApproxBinaryDigits(n) - Fact.ApproxBinaryDigits(k) < 100000) {
                    BigInteger result = 1;
                    for (var i = n - k + 1; i <= n; i++) {
                        result *= i;
                    }

                    this._SetResult(result);
                } else {
                    // When the size guard fails but n ≥ k, the result is marked infinite rather
                    // than computed.
                    this._SetInfiniteResult();
                }
            } else {
                // When n < k, the base class's generic big-integer handling decides the result.
                base.FBigBig(n, k);
            }
        }

        protected override void Fxx(
            double x,
            double y)
        {
            // Double arguments are computed by the perm helper, with no size guard applied here.
            var result = perm(x, y);
            this._SetResult(result);
        }

        public override string FunctionName => "Permutation";

        public override string GetParserName() {
            return "Perm";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs) {
            return ContinuityType.MaybeNotContinuous;
        }
    }
}

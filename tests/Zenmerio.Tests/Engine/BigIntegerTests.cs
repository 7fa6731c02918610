/*
 * Checks exact integer roots, the integer square root with remainder and the power-of-base test on
 * System.Numerics big integers.
 */
using System.Numerics;
using Xunit;
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Tests.Engine {
	public class BigIntegerTests {
		[Fact]
		public void ExactRootsAndPowersAreFoundAndInexactOnesRefused() {
			Assert.Equal(new BigInteger(-3), new BigInteger(-27).NRootExact(3));
			Assert.Null(new BigInteger(28).NRootExact(3));
			// An even root of a negative number has no integer answer, unlike the odd cube root of
			// −27.
			Assert.Null(new BigInteger(-4).NRootExact(2));
			// 7² = 49, leaving 50 − 49 = 1.
			Assert.Equal(new BigInteger(7), new BigInteger(50).BigSqrt(out var remainder));
			Assert.Equal(BigInteger.One, remainder);
			Assert.True(new BigInteger(1000).IsPowerOfPositive(10, out var power));
			Assert.Equal(3, power);
			Assert.False(new BigInteger(1001).IsPowerOfPositive(10, out _));
		}

		[Fact]
		public void HugeRootIsExact() {
			var big = BigInteger.Pow(123456789, 7);
			Assert.Equal(new BigInteger(123456789), big.NRootExact(7));
			Assert.True((big * big * big).IsTooBigOrTooNegative() == false || (big * big * big) > BigIntegerAdditions.TooBig);
		}
	}
}

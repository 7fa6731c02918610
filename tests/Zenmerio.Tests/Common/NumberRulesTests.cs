/*
 * Checks BigDecimal.Parse, which splits text into an integer N and a power of ten, and
 * TermDisplayString, which joins a coefficient to a factor as it is shown in a term.
 */
using System.Numerics;
using Xunit;
using Zenmerio.Common.Maths;

namespace Zenmerio.Tests.Common {
	public class NumberRulesTests {
		/// <summary>
		/// "12.34" gives 1234 × 10^-2. As a coefficient, a lone "-" means -1 and blank text means
		/// 0, matching the "-x" form in the display test below.
		/// </summary>
		[Theory]
		[InlineData("12.34", true, 1234, -2)]
		[InlineData("-", true, -1, 0)]
		[InlineData("  ", false, 0, 0)]
		public void BigDecimalParseGivesDigitsAndPower(string text, bool asCoefficient, int n, int power) {
			var parsed = BigDecimal.Parse(text, asCoefficient);
			Assert.Equal(new BigInteger(n), parsed.N);
			Assert.Equal(power, parsed.PowerOfTen);
		}

		[Theory]
		[InlineData("1.2.3")]
		[InlineData("1a")]
		[InlineData("-")]
		public void BigDecimalParseRefusesBadInput(string text) {
			// The same "-" that reads as -1 when it is a coefficient is refused when asCoefficient
			// is false.
			Assert.Null(BigDecimal.Parse(text, false));
		}

		/// <summary>
		/// A coefficient of 1 or -1 drops its digit before a factor, giving "-x". A zero term shows
		/// as "+0" only when the zero flag is set; otherwise it is empty.
		/// </summary>
		[Theory]
		[InlineData(5, "x", true, false, "+5x")]
		[InlineData(-1, "x", true, false, "-x")]
		[InlineData(1, " ", false, false, "1")]
		[InlineData(0, "x", true, true, "+0")]
		[InlineData(0, "x", false, false, "")]
		public void TermDisplayStringJoinsCoefficientAndFactor(int coefficient, string factor, bool plus, bool zero, string expected) {
			Assert.Equal(expected, new BigInteger(coefficient).TermDisplayString(factor, plus, zero));
		}
	}
}

/*
 * Checks Y₀(1), Y₁(2.5) and Y₂(3) of the second-kind Bessel function against tabulated values to
 * nine decimals, with a zero imaginary part.
 */
using Xunit;
using Zenmerio.Calculator.Core.Maths;

namespace Zenmerio.Tests.Engine {
	public class BesselTests {
		[Theory]
		[InlineData(0, 1.0, 0.088256964215677)]
		[InlineData(1, 2.5, 0.145918137966786)]
		[InlineData(2, 3.0, -0.160400393484924)]
		public void SecondKindOfIntegerOrderMatchesTables(int order, double x, double expected) {
			var y = BesselFunctions.BesselY(order, x);
			Assert.Equal(expected, y.Real, 9);
			Assert.Equal(0, y.Imaginary, 9);
		}
	}
}

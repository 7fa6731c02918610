using System.Linq;
using System.Numerics;
using MathNet.Numerics.LinearAlgebra;
using Xunit;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Tests.Engine {
	/// <summary>
	/// RRComplete records one elementary matrix per step, each the inverse of the operation done, so
	/// their product times the reduced form gives back the matrix.
	/// </summary>
	public class RowReductionTests {
		[Theory]
		[InlineData(1, 2, 3, 4, true)]
		[InlineData(0, 2, 3, 4, true)]
		[InlineData(1, 2, 2, 4, false)]
		public void StepsMultiplyBackToTheMatrix(double a, double b, double c, double d, bool invertible) {
			var m = Matrix<Complex>.Build.DenseOfArray(new Complex[,] { { a, b }, { c, d } });
			var steps = m.Clone().RRComplete();
			var reduced = steps.Last();
			Assert.Equal(invertible, reduced.Equals(Matrix<Complex>.Build.DenseIdentity(2)));
			var product = steps.Aggregate((x, y) => x * y);
			Assert.True((product - m).FrobeniusNorm() < 1e-12);
		}
	}
}

using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// A scrollable column that shows the polynomial at the top and the solution list directly
	/// below it.
	/// </summary>
	public class PolynomialAndSolutionContentElement : ScrollContentElement
	{
		public PolynomialAndSolutionContentElement(
			PolynomialSolverContext context,
			int degree,
			ScrollDirection direction)
            : base(direction)
		{
			var polynomialElement = new PolynomialElement(context, degree);
			this.PolynomialElement = polynomialElement;

			this.SolutionElement = new PolynomialSolutionElement();
		}

		public PolynomialElement PolynomialElement { get; set; }

		public PolynomialSolutionElement SolutionElement { get; set; }

		public override IEnumerable<IElement> GetDefaultChildren()
		{
			var polynomialElement = PolynomialElement;
			var solutionElement = SolutionElement;

			var ret = new List<IElement>
			{
				polynomialElement,
				solutionElement
			};

			return ret;
		}

		public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
		{
			var ret = this.MeasureSelfAsColumnAfterMeasuringChildren(available);

			return ret;
		}


		protected override void ArrangeChildrenIfPossible()
		{
			var polynomialElement = PolynomialElement;
			var polynomialMeasured = polynomialElement.Measured;

			// Both children span the full arranged width.
			var arrangedWidth = Arranged.Width;
			var polynomialHeight = polynomialMeasured.Height;

			var polynomialFrame = new RectangleF(
				0,
				0,
				arrangedWidth,
				polynomialHeight);

			polynomialElement.Arrange(polynomialFrame);

			var solutionElement = SolutionElement;

			var solutionHeight = solutionElement.Measured.Height;

			// The solution list starts at the polynomial's measured height, so nothing separates
			// the two.
			var solutionFrame = new RectangleF(
				0,
				polynomialHeight,
				arrangedWidth,
				solutionHeight);

			solutionElement.Layout(solutionFrame);

		}
	}
}

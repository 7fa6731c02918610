/*
 * The scrollable content of a polynomial solver, showing a polynomial element stacked above its
 * solution element. It takes the window model from the solver context and hands it out through
 * IGetWindowModel. Measuring treats the two children as a column, and arranging places them at
 * full width, one under the other.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	partial class PolynomialAndSolutionContentElement : ScrollContentElement, IGetWindowModel
	{
		private CalculatorWindowModel _WindowModel;

		public CalculatorWindowModel GetWindowModel() => _WindowModel;

		/// <summary>
		/// The window model is stored before the solution element is built, and that element is
		/// handed this element both as parent and as its second argument.
		/// </summary>
		public PolynomialAndSolutionContentElement(ScrollElement parent, PolynomialSolverContext context, int degree) : base(parent)
		{
			var polyElement = new PolynomialElement(this, context, degree);
			PolynomialElement = polyElement;
			_WindowModel = context.GetWindowModel();
			var solutionElement = new PolynomialSolutionElement(this, this);
			SolutionElement = solutionElement;
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			var pe = PolynomialElement;
			var se = SolutionElement;

			return new List<IElement> { pe, se };
		}

		public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available) => this.MeasureSelfAsColumnAfterMeasuringChildren(available);

		/// <summary>
		/// Each child keeps its measured height at the arranged width; for width 300, polynomial
		/// height 80 and solution height 50, the rectangles are (0,0,300,80) and (0,80,300,50).
		/// </summary>
		protected override void ArrangeChildrenIfPossible()
		{
			var p = PolynomialElement;
			var samp = p.Measured;
			var aw = Arranged.Width;
			var ph = samp.Height;
			var parng = new RectangleF(0, 0, aw, ph);
			p.Arrange(parng);
			var s = SolutionElement;
			var sh = s.Measured.Height;
			var sarng = new RectangleF(0, ph, aw, sh);
			s.Arrange(sarng);
		}
	}
}

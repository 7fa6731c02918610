/*
 * A vertical scroller whose single content is the polynomial-and-solution column, built for a
 * given solver context and degree.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	class PolynomialAndSolutionElement : ScrollElement<PolynomialAndSolutionContentElement>
	{
		/// <summary>
		/// Degree is read live from the inner polynomial element rather than stored here.
		/// </summary>
		public int Degree => ContentElement.PolynomialElement.Degree;

		public PolynomialAndSolutionElement(IElement parent, PolynomialSolverContext context, int degree) : base(parent, ScrollDirection.Vertical)
		{
			var cont = new PolynomialAndSolutionContentElement(this, context, degree);
			ContentElement = cont;
		}
	}
}

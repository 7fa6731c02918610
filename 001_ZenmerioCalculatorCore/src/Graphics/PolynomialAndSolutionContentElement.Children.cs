/*
 * Builds the two children that are shown together: a PolynomialElement made from the solver
 * context and degree, and a PolynomialSolutionElement.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	partial class PolynomialAndSolutionContentElement
	{
		public PolynomialAndSolutionContentElement(
			PolynomialSolverContext context,
			int degree,
			ScrollDirection direction)
            : base(null)
		{
			var polynomialElement = new PolynomialElement(context, degree);
			this.PolynomialElement = polynomialElement;

			// The solution element starts with an empty RootElements list.
			this.SolutionElement = new PolynomialSolutionElement();
		}

		public PolynomialElement PolynomialElement { get; set; }

		public PolynomialSolutionElement SolutionElement { get; set; }
	}
}

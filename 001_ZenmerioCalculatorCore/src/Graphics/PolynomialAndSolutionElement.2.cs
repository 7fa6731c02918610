/*
 * Wraps the polynomial-and-solution content in a vertically scrolling element and exposes that
 * content's degree.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Graphics;
using ScrollDirection = Zenmerio.Common.Graphics.ScrollDirection;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class PolynomialAndSolutionElement : ScrollElement<PolynomialAndSolutionContentElement>
    {
        public PolynomialAndSolutionElement(PolynomialSolverContext context, int degree) : base(ScrollDirection.Vertical)
        {
            // The content gets the same vertical direction as the scroller, and degree is passed
            // on to it rather than stored here.
            var contentElement = new PolynomialAndSolutionContentElement(context, degree, ScrollDirection.Vertical);
            ContentElement = contentElement;
        }

        public int Degree
        {
            // This is read through ContentElement on each access, so it follows the content's
            // PolynomialElement rather than the constructor argument.
            get
            {
               var ce = ContentElement;
                var pe = ce.PolynomialElement;
                var result = pe.Degree;
                return result;
            }
        }
    }
}

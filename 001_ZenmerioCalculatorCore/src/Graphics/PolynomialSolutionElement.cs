/*
 * Shows polynomial roots as a column of left-aligned text lines under a "Solutions:" heading.
 * UpdateSolution rebuilds the lines. Measuring sums their measured heights, and arranging stacks
 * them using those heights rounded to whole pixels. Draw is empty, so only the text children paint
 * anything.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Maths;

namespace Zenmerio.Calculator.Core.Graphics {
    partial class PolynomialSolutionElement : WindowModelElement
    {
        public PolynomialSolutionElement(IElement parent, IGetWindowModel model)
            : base(parent, model)
        {
            this.RootElements = new List<TextElement>();
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren() {
            return new List<IElement>(RootElements);
        }

        public void UpdateSolution(List<PolynomialRootOverC> polynomialRoots)
        {
            var rootElements = this.RootElements;
            var font = CalculatorFonts.PolynomialSolverFont();
            // Old lines are always cleared first. Null roots leave the list empty with no heading,
            // while an empty list still shows the heading alone.
            rootElements.Clear();

            if (polynomialRoots != null)
            {
                // The padding applies to the left side only and is shared by the heading and every
                // root line.
                var paddingThickness = ThicknessF.GeometricMeanScreenAndInchProportionalThickness(new ThicknessF(0.120f, 0, 0, 0));

                // add a "solutions:" element
                {
                    var solutionsElement = new TextElement(this, "Solutions:", CalculatorFonts.PolynomialSolverFont());
                    solutionsElement.SetPadding(paddingThickness);
                    solutionsElement.HorizontalAlignment = HorizontalAlignmentEnum.Left;
                    rootElements.Add(solutionsElement);
                }

                foreach (var root in polynomialRoots)
                {
                    // Each root formats its own display text and is given this element for that.
                    var line = root.ToDisplayString(this);

                    var element = new TextElement(this, line, font);
                    element.SetPadding(paddingThickness);
                    element.HorizontalAlignment = HorizontalAlignmentEnum.Left;
                    rootElements.Add(element);
                }
            }
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            var rootElements = this.RootElements;

            var height = 0f;
            foreach (var root in rootElements)
            {
                var rootHeight = root.Measured.Height;
                height += rootHeight;
            }

            // The width is whatever is offered, and the height is the plain sum of the line
            // heights.
            return new SizeF(available.Width, height);
        }

        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            var rootElements = this.RootElements;

            // Heights are rounded to whole pixels, so the stacked total can differ slightly from
            // the measured sum.
            this.ArrangeChildrenInColumnPixels(rootElements, rootElements.Select(e => e.Measured.Height.RoundToInt()));
        }

        public override void Draw(GraphicsContext g)
        {
        }
    }
}

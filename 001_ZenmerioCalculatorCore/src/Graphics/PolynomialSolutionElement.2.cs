using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.Maths;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// A column of text lines: a "Solutions:" title followed by one line per root.
	/// </summary>
	public class PolynomialSolutionElement : Element
	{
		public PolynomialSolutionElement()
		{
			this.RootElements = new List<TextElement>();
		}

		public override IEnumerable<IElement> GetDefaultChildren()
		{
			var roots = RootElements;

			var ret = new List<IElement>(roots);

			return ret;
		}

		public List<TextElement> RootElements { get; set; }

		/// <summary>
		/// Rebuilds the list from scratch. A null root list leaves it empty with no title; an empty
		/// list shows only the title.
		/// </summary>
		public void UpdateSolution(List<PolynomialRootOverC> polynomialRoots)
		{
			var rootElements = RootElements;
			var font = PCLFonts.PolynomialSolverFont;
			rootElements.Clear();

			if (polynomialRoots != null)
			{
				// All lines get the same small left padding, scaled between screen and inch
				// proportions.
				var thickness =
					ThicknessF.GeometricMeanScreenAndInchProportionalThickness(
						new ThicknessF(
							0.12f, 0, 0, 0));

				var title = new TextElement("Solutions:", PCLFonts.PolynomialSolverFont);
				title.Padding = thickness;
				title.HorizontalAlignment = Common.HorizontalAlignmentEnum.Left;

				rootElements.Add(title);

				foreach (var root in polynomialRoots)
				{
					var displayString = root.ToDisplayString();

					var toAdd = new TextElement(displayString, font);
					toAdd.Padding = thickness;
					toAdd.HorizontalAlignment = Common.HorizontalAlignmentEnum.Left;

					rootElements.Add(toAdd);
				}
			}
		}

		/// <summary>
		/// Height is the sum of the children's heights, and the element takes the full available
		/// width.
		/// </summary>
		public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
		{
			var elements = RootElements;

			var totalHeight = 0f;
			foreach (var element in elements)
			{
				var height = element.Measured.Height;

				totalHeight += height;
			}

			var ret = new SizeL(available.Width, totalHeight);

			return ret;
		}

		public override void UnadjustedArrangeChildren(SizeF assigned)
		{
			var elements = RootElements;
			var layoutables = elements.ToArray<ILayout>();

			// Heights are rounded to whole pixels before the children are stacked.
			var heights =
				elements
				.Select(e => e.Measured.Height.RoundToInt());

			this.ArrangeChildrenInColumnPixels(layoutables, heights);
		}

		public override void Draw(GraphicsContext g)
		{
		}
	}
}

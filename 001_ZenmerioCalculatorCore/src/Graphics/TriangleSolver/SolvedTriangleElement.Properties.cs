/*
 * Element that shows a solved triangle, with flags for labelling vertices and edges, both on by
 * default. SSSElement builds a triangle from three side lengths, solves it, and returns an element
 * already laid out in a fixed 320 by 120 rectangle at the origin.
 */
using System;
using System.Linq;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System.Drawing;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TriangleSolver
{
	internal partial class SolvedTriangleElement
	{
		public SolvedTriangleElement(TriangleForSolver triangle) : base(null)
		{
			this.Triangle = triangle;
			ShouldLabelVertices = true;
			ShouldLabelEdges = true;
		}

		public TriangleForSolver Triangle { get; set; }

		public bool ShouldLabelEdges { get; set; }

		public bool ShouldLabelVertices { get; set; }

		public Color ForegroundColor { get; set; }

		#region Graph Info
		#endregion
		#region Drawing
		#endregion Drawing

		#region SSS
		public static SolvedTriangleElement SSSElement(double a, double b, double c)
		{
			var t = new TriangleForSolver (a, b, c);
			var sol = new TriangleSolutionComputer (t);
			// Solve runs before MapToTriangle on a computer wrapping t, and both finish before t
			// is handed to the element.
			sol.Solve (false);
			sol.MapToTriangle ();

			var width = 320f;
			var height = 120f;

			var result = new SolvedTriangleElement (t);
			var rect = new RectangleF (0f, 0f, width, height);
			// Layout runs here, so callers receive the element already sized to this rectangle.
			result.Layout(rect);

			if (a == 5)
			{
				result.SetBackgroundColor(Color.Aqua);
			}

			return result;
		}

		#endregion SSS
	}
}

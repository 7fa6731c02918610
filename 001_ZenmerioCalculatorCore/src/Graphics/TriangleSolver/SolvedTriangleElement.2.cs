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
	/// <summary>
	/// Draws the solved triangle scaled to fit its arranged size, with optional corner and side
	/// labels.
	/// </summary>
	public class SolvedTriangleElement : Element
	{
		public SolvedTriangleElement(TriangleForSolver triangle)
		{
			this.Triangle = triangle;
			ShouldLabelVertices = true;
			ShouldLabelEdges = true;
		}

		public TriangleForSolver Triangle { get; set; }

		public bool ShouldLabelEdges { get; set; }

		public bool ShouldLabelVertices { get; set; }

		public Color ForegroundColor { get; set; }

		public override bool GetCanDraw ()
		{
			return true;
		}

		#region Graph Info
		public GraphInfo GraphInfo
		{
			get
			{
				var t = this.Triangle;

				var maxX = t.MaxX;
				var minX = t.MinX;
				var maxY = t.MaxY;
				var minY = t.MinY;

				// We'll need to accommodate two triangles if two solutions were found.
				if (t.State == SolverStateEnum.TwoSolutionsPrimary || t.State == SolverStateEnum.TwoSolutionsSecondary)
				{
					// The other of the two solutions is solved on a copy and its bounds are merged
					// in. This way, both solutions fit the same frame.
					var t1 = new TriangleForSolver(t);
					t1.UseLargeTriangleIfTwoSolutions = !t.UseLargeTriangleIfTwoSolutions;
					t1.Solve ();
					t1.UpdateVertexCoordinates ();
					maxX = Math.Max (maxX, t1.MaxX);
					maxY = Math.Max (maxY, t1.MaxY);
					minX = Math.Min (minX, t1.MinX);
					minY = Math.Min (minY, t1.MinY);
				}

				var vertex = t.VertexCoordinates;

				var midX = (minX + maxX) / 2.0;
				var midY = (minY + maxY) / 2.0;

				var size = this.Arranged.Size;
				var arrangedWidth = size.Width;
				var arrangedHeight = size.Height;
				var maxFontSize = PCLFonts.SolvedTriangleLabelFont.PointSize;
				// Horizontal margin is 10% of the width. Vertical margin is 4% of the height plus
				// 0.8 of the label font size, which leaves room for labels. For 320 by 120 with a
				// 20 pt font, this gives offX 32 and offY 4.8 + 16 = 20.8.
				var offX = arrangedWidth * 0.1f;
				var offY = arrangedHeight * 0.04f + maxFontSize * 0.8f;
				// The Y range starts at 0, not at minY.
				var gi1 = new GraphInfo (
					          arrangedWidth, arrangedHeight,
					          offX, offY,
					          minX, 0,
					          arrangedWidth - offX, arrangedHeight - offY,
					          maxX, maxY
				          );
				// Equal scales keep the triangle's shape undistorted.
				var gi2 = gi1.GraphInfoWithEqualXAndYScales (arrangedWidth * 0.1f, arrangedHeight * 0.1f);
				var midScreenX = gi2.ToScreenX (midX);
				var midScreenY = gi2.ToScreenY (midY);
				// Shifts the drawing so that the centre of the bounding box lands at the centre of
				// the element.
				var offScreenX = midScreenX - arrangedWidth / 2f;
				var offScreenY = arrangedHeight / 2f - midScreenY;
				var pointF = new PointF (offScreenX, offScreenY);
				var gi = gi2.TranslatedInfo (pointF);


				return gi;
			}
		}

		#endregion

		#region Drawing
		/// <summary>
		/// The sum of the unit vectors toward the other two corners points into the triangle along
		/// the angle bisector. Scaling it by minus half the label's diagonal moves the label
		/// outward far enough that its box clears the corner.
		/// </summary>
		void drawVertexLabel(GraphicsContext g, AttributedString text, PointF myVertex, PointF otherVertex1, PointF otherVertex2)
		{
			var other1Minus = otherVertex1.Minus(myVertex);
			var other2Minus = otherVertex2.Minus (myVertex);
			var norm1 = other1Minus.Normalized ();
			var norm2 = other2Minus.Normalized ();
			var foodForThought = norm1.Plus (norm2);
			var foodForThoughtNormalized = foodForThought.Normalized ();

			var boundingRect = g.BoundingRectangle (text);
			var diag = (float)Math.Sqrt (boundingRect.Width * boundingRect.Width + boundingRect.Height * boundingRect.Height);
			var foodForThoughtScaled = foodForThoughtNormalized.Times (-diag / 2.0f);

			var textLocation = foodForThoughtScaled.Plus (myVertex);
			g.DrawCenteredText (text, textLocation.X, textLocation.Y);
		}

		public void DrawEdgeLabel(GraphicsContext g, AttributedString text, PointF endpoint1, PointF endpoint2Clockwise)
		{
			var theEdge = endpoint2Clockwise.Minus(endpoint1);
			// Rotating the edge by (-y, x) picks the side given by the endpoint order. Callers
			// pass every edge in the same cyclic order (B to C, C to A, A to B), so all labels
			// fall on the same side.
			var theNormal = new PointF(-theEdge.Y, theEdge.X);
			var fontSize = PCLFonts.SolvedTriangleLabelFont.PointSize;
			var midpoint = endpoint1.Plus (endpoint2Clockwise).Times (0.5f);
			var paddingOutward = fontSize * 0.6f;
			var normal = theNormal.Normalized ();
			var paddingNormal = normal.Times (paddingOutward);
			var textLocation = midpoint.Plus (paddingNormal);
			g.DrawCenteredText (text, textLocation.X, textLocation.Y);
		}

		public void DrawSolvedTriangle(GraphicsContext g)
		{
			var t = this.Triangle;
			// Vertex coordinates must be refreshed before they are read below.
			t.UpdateVertexCoordinates ();

			var vertex = t.VertexCoordinates;
			var A = vertex ["A"];
			var B = vertex ["B"];
			var C = vertex ["C"];

			var gi = this.GraphInfo;

			var sA = gi.ToScreen (A);
			var sB = gi.ToScreen (B);
			var sC = gi.ToScreen (C);

			var minSide = Screen.MainScreen.PixelSize.MinSide ();
			// Stroke width is 0.4% of the shorter screen side plus 0.5, then rounded. For example,
			// 1080 gives 4.32 + 0.5 = 4.82 before rounding.
			var width = (minSide * 0.004f + 0.5f).RoundToFloat ();

			g.SetStrokeWidth (width);
			var color = ForegroundColor;
			g.SetColor (color);

			g.DrawLine(sA, sB, color);
			g.DrawLine(sB, sC, color);
			g.DrawLine(sC, sA, color);
			g.DrawPath ();

			var font = PCLFonts.SolvedTriangleLabelFont;
			if (ShouldLabelVertices)
			{
				var labelA = new AttributedString ("A", font, color);
				var labelB = new AttributedString ("B", font, color);
				var labelC = new AttributedString ("C", font, color);

				// Each call passes the labelled corner first, then the other two.
				drawVertexLabel (g, labelA, sA, sB, sC);
				drawVertexLabel (g, labelB, sB, sC, sA);
				drawVertexLabel (g, labelC, sC, sA, sB);
			}

			if (ShouldLabelEdges)
			{
				var lowerA = new AttributedString ("a", font, color);
				var lowerB = new AttributedString ("b", font, color);
				var lowerC = new AttributedString ("c", font, color);

				// Each lower-case side label sits on the edge opposite its corner, so a lies
				// between B and C.
				DrawEdgeLabel (g, lowerA, sB, sC);
				DrawEdgeLabel (g, lowerB, sC, sA);
				DrawEdgeLabel (g, lowerC, sA, sB);
			}
		}

		public override void Draw (GraphicsContext g)
		{
			base.Draw (g);

			var t = this.Triangle;

			var sstate = t.State;
			// The triangle is drawn only when the state has a finite number of solutions.
			// Otherwise only the base drawing appears.
			var hasSolution = TriangleForSolver.SolverStateHasFiniteNumberOfSolutions (sstate);

			if (hasSolution)
			{
				DrawSolvedTriangle (g);
			}
		}
		#endregion Drawing

		#region SSS
		public static SolvedTriangleElement SSSElement(double a, double b, double c)
		{
			// Solves from three side lengths and lays the element out at a fixed 320 by 120.
			var t = new TriangleForSolver (a, b, c);
			var sol = new TriangleSolutionComputer (t);
			sol.Solve ();
			sol.MapToTriangle ();

			var width = 320f;
			var height = 120f;

			var result = new SolvedTriangleElement (t);
			var rect = new RectangleF (0f, 0f, width, height);
			result.Layout(rect);

			if (a == 5)
			{
				result.BackgroundColor = Color.Aqua;
			}

			return result;
		}
		#endregion SSS

		public override string ToString()
		{
			var name = ObjectNamer.NameForObject(this);
			return name;
		}
	}
}

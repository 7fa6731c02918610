/*
 * Draws a solved triangle fitted into its arranged area, with vertices labelled A, B, C and sides
 * labelled a, b, c. GraphInfo builds the mapping from triangle coordinates to pixels. It takes the
 * triangle's bounds, widens them with the other solution when two exist, keeps the x and y scales
 * equal and centres the figure. LocalDraw draws only for states with a finite number of solutions.
 * DrawSolvedTriangle refreshes the vertex coordinates, maps them through GraphInfo, strokes the
 * three edges and then places the labels.
 */
using System;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.TriangleSolver;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Graphics.TriangleSolver
{
	internal partial class SolvedTriangleElement : Element
	{
		private CommonFont GetLabelFont()
		{
			return CalculatorFonts.SolvedTriangleLabelFont();
		}

		public SolvedTriangleElement(IElement parent, TriangleForSolver triangle) : base(parent)
		{
			Triangle = triangle;
			ShouldLabelVertices = true;
			ShouldLabelEdges = true;
		}

		public override bool GetCanDraw()
		{
			return true;
		}

		public GraphInfo GraphInfo
		{
			get
			{
				TriangleForSolver triangle = Triangle;
				double maxXFigures = triangle.MaxX;
				double minXFigures = triangle.MinX;
				double maxYFigures = triangle.MaxY;
				double minYFigures = triangle.MinY;
				// With two solutions, a second triangle built from this one is solved for the
				// opposite choice. Its bounds are merged in so the view frames both solutions.
				if (triangle.State == TriangleSolverState.TwoSolutionsSmall || triangle.State == TriangleSolverState.TwoSolutionsBig)
				{
					var tryOtherTriangle = new TriangleForSolver(triangle);
					bool useLarge = triangle.UseLargeTriangleIfTwoSolutions;
					tryOtherTriangle.Solve(!useLarge);
					tryOtherTriangle.UpdateVertexCoordinates();
					maxXFigures = Math.Max(maxXFigures, tryOtherTriangle.MaxX);
					maxYFigures = Math.Max(maxYFigures, tryOtherTriangle.MaxY);
					minXFigures = Math.Min(minXFigures, tryOtherTriangle.MinX);
					minYFigures = Math.Min(minYFigures, tryOtherTriangle.MinY);
				}
				var vertexCoords = triangle.VertexCoordinates;
				double centerXFigures = (minXFigures + maxXFigures) / 2.0;
				double centerYFigures = (minYFigures + maxYFigures) / 2.0;

				var arranged = Arranged.Size;
				float width = arranged.Width;
				float height = arranged.Height;
				// The margins leave room for labels. For a 500 by 400 area with a 20 point font,
				// minX is 50 and minY is 16 + 16 = 32.
				float minX = width * 0.1f;
				float font = GetLabelFont().GetPointSize();
				float minY = height * 0.04f + font * 0.8f;
				var scaledToFit = new GraphInfo(width,  height,  minX,  minY,  minXFigures,  0,  width - minX,  height - minY,  maxXFigures,  maxYFigures);
				// Equal scales on both axes keep angles and side ratios true on screen.
				var withEqualScales = scaledToFit.GraphInfoWithEqualXAndYScales(width * 0.1f, height * 0.1f);
				float pixelsCenterX = withEqualScales.ToScreenX(centerXFigures);
				float pixelsCenterY = withEqualScales.ToScreenY(centerYFigures);
				// The shifts move the figure's centre point to the middle of the element. For
				// example, if the centre maps to x 270 in a 500 wide area, pixelsToMoveX is 20.
				float pixelsToMoveX = pixelsCenterX - width / 2;
				float pixelsToMoveY = height / 2 - pixelsCenterY;
				var translation = new PointF(pixelsToMoveX, pixelsToMoveY);
				return withEqualScales.TranslatedInfo(translation);
			}
		}

		/// <summary>
		/// Puts the label outside the vertex, opposite the bisector of the angle, so it does not
		/// sit inside the triangle.
		/// </summary>
		private void drawVertexLabel(GraphicsContext g, AttributedString text, PointF myVertex, PointF otherVertex1, PointF otherVertex2)
		{
			var dspace1 = otherVertex1.Minus(myVertex);
			var dspace2 = otherVertex2.Minus(myVertex);
			var dir1 = dspace1.Normalized();
			var dir2 = dspace2.Normalized();
			// For a vertex at (0,0) with neighbours at (10,0) and (0,10), the sum is (1,1) and the
			// bisector is about (0.707, 0.707).
			var sum = dir1.Plus(dir2);
			// At a straight angle (a flat triangle) the directions cancel: the label goes off the line.
			var bisect = (sum.Length() > 1e-3f ? sum : new PointF(dir1.Y, -dir1.X)).Normalized();
			var size = g.BoundingRectangle(text, false);
			float diagonal = (float)Math.Sqrt(size.Width * size.Width + size.Height * size.Height);
			// Moving by half the text's diagonal keeps the centred label box clear of the vertex.
			// A 20 by 10 box has a diagonal of about 22.4, which puts the label near (-7.9, -7.9)
			// in the example above.
			var labelDisplacement = bisect.Times(-diagonal / 2.0f);
			var labelPoint = myVertex.Plus(labelDisplacement);
			text.SetHorizontalAlignmentQ(HorizontalAlignmentEnum.Center);
			text.SetVerticalAlignmentQ(VerticalAlignmentEnum.Center);
			g.DrawTextFromPoint(text, labelPoint.X, labelPoint.Y);
		}

		public void DrawEdgeLabel(GraphicsContext g, AttributedString text, PointF endpoint1, PointF endpoint2Clockwise)
		{
			var differenceVector = endpoint2Clockwise.Minus(endpoint1);
			// The normal is the edge vector turned a quarter turn. DrawSolvedTriangle passes
			// endpoints in the cyclic order B to C, C to A, A to B, so every edge label moves to
			// the same side of its edge.
			var normal = new PointF(-differenceVector.Y, differenceVector.X);
			float fontSize = GetLabelFont().GetPointSize();
			var midpoint = endpoint1.Plus(endpoint2Clockwise).Times(0.5f);
			float desiredDisplacementSize = fontSize * 0.6f;
			// For endpoints (0,0) and (10,0) with a 20 point font, the normal becomes (0,1) scaled
			// to 12, so the label centre is (5,12).
			var desiredDisplacement = normal.Normalized().Times(desiredDisplacementSize);
			var labelPoint = midpoint.Plus(desiredDisplacement);
			text.VerticalAlignmentQ = VerticalAlignmentEnum.Center;
			text.HorizontalAlignmentQ = HorizontalAlignmentEnum.Center;
			g.DrawTextFromPoint(text, labelPoint.X, labelPoint.Y);
		}

		public void DrawSolvedTriangle(GraphicsContext g)
		{
			TriangleForSolver triangle = Triangle;
			// Vertex coordinates are refreshed first so the drawing follows the current solution.
			triangle.UpdateVertexCoordinates();
			var labelVertexCoords = triangle.VertexCoordinates;
			var vertexA = labelVertexCoords["A"];
			var vertexB = labelVertexCoords["B"];
			var vertexC = labelVertexCoords["C"];
			var graphInfo = GraphInfo;

			PointF screenA = graphInfo.ToScreen(vertexA);
			PointF screenB = graphInfo.ToScreen(vertexB);
			PointF screenC = graphInfo.ToScreen(vertexC);
			CommonFont triangleLabelFont = GetLabelFont();
			// The stroke width scales with the label font so lines and labels stay in proportion.
			float furtherLabelWidth = triangleLabelFont.GetProportionalLineStrokeWidth(1);
			g.SetStrokeWidth(furtherLabelWidth);
			var color = ForegroundColor;
			g.SetColor(color);
			g.DrawLine(screenA, screenB, color);
			g.DrawLine(screenB, screenC, color);
			g.DrawLine(screenC, screenA, color);
			g.DrawPath();

			if (ShouldLabelVertices)
			{
				var textA = new AttributedString("A", triangleLabelFont, color);
				var textB = new AttributedString("B", triangleLabelFont, color);
				var textC = new AttributedString("C", triangleLabelFont, color);
				// Each vertex label gets the other two vertices in cyclic order, which forms its
				// angle.
				this.drawVertexLabel(g, textA, screenA, screenB, screenC);
				this.drawVertexLabel(g, textB, screenB, screenC, screenA);
				this.drawVertexLabel(g, textC, screenC, screenA, screenB);
			}

			if (ShouldLabelEdges)
			{
				var textSmallA = new AttributedString("a", triangleLabelFont, color);
				var textSmallB = new AttributedString("b", triangleLabelFont, color);
				var textSmallC = new AttributedString("c", triangleLabelFont, color);
				// Each lower-case side label is drawn on the side opposite the vertex of the same
				// letter; for example, a lies between B and C.
				this.DrawEdgeLabel(g, textSmallA, screenB, screenC);
				this.DrawEdgeLabel(g, textSmallB, screenC, screenA);
				this.DrawEdgeLabel(g, textSmallC, screenA, screenB);
			}
		}

		public override void LocalDraw(GraphicsContext g)
		{
			var triangleState = Triangle.State;
			// States with no solution or infinitely many solutions draw nothing.
			if (TriangleForSolver.SolverStateHasFiniteNumberOfSolutions(triangleState))
			{
				DrawSolvedTriangle(g);
			}
		}

		public override string ToString()
		{
			return ObjectNamer.NameForObject(this);
		}
	}
}

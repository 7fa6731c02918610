/*
 * Draws graph annotations given in math coordinates. Each helper maps points through GraphInfo to
 * screen positions, then draws lines, text, filled points, rectangles or vector arrows. A plain
 * line segment goes through DrawOffsetLineSegment with zero offsets and ends in
 * DrawLineSegmentWithBothEndpointsOffset, where screen-pixel offsets are added after the mapping.
 * A small factory for a number-input modal element sits alongside.
 */
using System;
using System.Drawing;
using System.Numerics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	static class DoubleInputModalElements
	{
		public static DoubleInputModalElement Create(ICurrentExpressionContext context, string text, Action<double> ok, Action cancel)
		{
			// The modal element is created with no parent element.
			return new DoubleInputModalElement(null, context, text, ok, cancel);
		}
	}

	static class GraphInfoDrawing
	{
		public static void DrawLineSegmentWithBothEndpointsOffset(GraphicsContext g,
		GraphInfo info,
		double coordX1, double coordY1,
		double coordX2, double coordY2,
		float dScreenX1, float dScreenY1,
		float dScreenX2, float dScreenY2)
		{
			PointD math1 = new PointD(coordX1, coordY1);
			PointD math2 = new PointD(coordX2, coordY2);

			var isNaN1 = math1.IsNaN;
			var isNaN2 = math2.IsNaN;

			// If either endpoint has a NaN coordinate the whole segment is skipped, so nothing is
			// drawn toward an undefined screen point.
			if (isNaN1 || isNaN2)
			{
				return;
			}

			var screen1 = info.ToScreen(math1);
			var screen2 = info.ToScreen(math2);

			var dScreen1 = new PointF(dScreenX1, dScreenY1);
			var dScreen2 = new PointF(dScreenX2, dScreenY2);

			// Offsets are added in screen pixels after mapping, so a nudge of 2 pixels stays 2
			// pixels at any zoom.
			var newPoint1 = screen1.Plus(dScreen1);
			var newPoint2 = screen2.Plus(dScreen2);

			g.DrawLine(newPoint1, newPoint2);
		}

		public static void DrawOffsetLineSegment(GraphicsContext g,
			GraphInfo info,
			double coordX1, double coordY1,
			double coordX2, double coordY2,
			float dScreenX, float dScreenY)
		{
			DrawLineSegmentWithBothEndpointsOffset(g,
				info,
				coordX1, coordY1,
				coordX2, coordY2,
				dScreenX, dScreenY,
				dScreenX, dScreenY);
		}

		public static RectangleF DrawOffsetText(GraphicsContext g,
			GraphInfo info,
			AttributedString attributedText,
			double coordX, double coordY,
			float screenDX, float screenDY,
			RectangleF? avoidRect = null)
		{
			var theAvoidRectangle = avoidRect ?? RectangleF.Empty;
			var screenX = info.ToScreenX(coordX);
			var screenY = info.ToScreenY(coordY);
			var screenXWithOffset = screenX + screenDX;
			var screenYWithOffset = screenY + screenDY;
			var textBoundingRectangle = GraphicsContextAdditions.BoundingRectangle(
				g,
				attributedText,
				true,
				screenXWithOffset,
				screenYWithOffset);
			// If the text's box would overlap the avoid rectangle, the text is not drawn. The
			// avoid rectangle is returned in place of the text box, so the caller gets back a box
			// to keep avoiding.
			if (textBoundingRectangle.ReallyIntersectsWith(theAvoidRectangle))
			{
				textBoundingRectangle = theAvoidRectangle;
			}
			else
			{
				g.DrawTextFromPoint(attributedText, screenXWithOffset, screenYWithOffset);
			}
			return textBoundingRectangle;
		}

		public static void DrawLineSegment(GraphicsContext g,
			GraphInfo info,
			double coordX1, double coordY1,
			double coordX2, double coordY2)
		{
			DrawOffsetLineSegment(g, info, coordX1, coordY1, coordX2, coordY2, 0.0F, 0.0F);
		}

		public static void DrawLabeledLineSegment(GraphicsContext g,
			GraphInfo info,
			PointD point1, PointD point2,
			string labelText,
			ILineLabelLocation labelLocation)
		{
		}

		public static void DrawPoint(GraphicsContext g,
			double mathX, double mathY,
			GraphInfo info,
			Color color,
			float circleRadius)
		{
			var mathPoint = new PointD(mathX, mathY);
			var screenPoint = info.ToScreen(mathPoint);
			g.DrawFilledCircle(screenPoint, circleRadius, color);
		}

		public static void DrawRectangleD(GraphicsContext g,
			GraphInfo info,
			Color color,
			RectangleD rect,
			float strokeWidth)
		{
			var screenRect = info.ToScreen(rect);
			g.DrawRectangle(screenRect, color, strokeWidth);
		}

		public static void DrawNonzeroVector(GraphicsContext g,
		GraphInfo info,
		Color color,
		PointD mathTail,
		PointD mathHead,
		float arrowStrokeLength,
		AttributedString labelText = null,
		ILineLabelLocation labelLocation = null,
		Color labelBackgroundColor = default)
		{
			// A zero-length vector in math coordinates draws nothing, not even its label.
			if (mathTail == mathHead)
			{
				return;
			}

			var screenTail = info.ToScreen(mathTail);
			var screenHead = info.ToScreen(mathHead);
			// A vector whose ends land on the same screen point gets no shaft or head, since it
			// has no direction to normalize. Its label below is still drawn.
			if (screenTail != screenHead)
			{
				g.DrawLine(screenTail, screenHead, color);

				// The unit direction, scaled to arrowStrokeLength, is turned 45 degrees each way
				// and taken back from the head. For a rightward vector with length 10, the two
				// strokes end about 7.07 pixels behind the head and 7.07 to either side of it.
				var direction = (screenHead.Minus(screenTail)).Normalized().Times(arrowStrokeLength);

				var segmentPlus = direction.Rotate(Math.PI / 4);
				var segmentMinus = direction.Rotate(-Math.PI / 4);

				g.DrawLine(screenHead, screenHead.Minus(segmentPlus), color);
				g.DrawLine(screenHead, screenHead.Minus(segmentMinus), color);
			}

			if (labelText != null)
			{
				var textSizing = TextSizing.Current;

				var screenLine = new LineF(screenTail, screenHead);

				// Without a given location the label defaults to LineLabelLocations.Right.
				var theLabelLocation = labelLocation ?? LineLabelLocations.Right;

				g.LabelLine(screenLine, labelText, theLabelLocation, labelBackgroundColor);
			}
		}
	}
}

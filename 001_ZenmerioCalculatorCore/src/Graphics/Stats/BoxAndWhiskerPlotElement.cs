/*
 * Draws a box-and-whisker plot of the sorted values in the dataset's univariate column.
 * CreateGraphInfo sets the x range from the data's minimum and maximum, and sets a y range in
 * which the box spans 0 to 1 and the whiskers sit at 0.5. DrawPlotContent then draws the box,
 * whiskers, x axis and hashmark labels in that order, and each step reads the sorted data again.
 * The box and whiskers share one colour and stroke width, both derived from the background's
 * suggested foreground colour.
 */
using System;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Maths.Stats;
using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Common;
using System.Linq;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Graphing;

namespace Zenmerio.Calculator.Core.Graphics.Stats
{
	public class BoxAndWhiskerPlotElement : UnivarPlotElement
	{
		public BoxAndWhiskerPlotElement(IElement parent, IGetWindowModel context, DatasetAndFriends friends) : base(parent, context, friends)
		{
		}

		public override string GetPlotName()
		{
			return "Box and Whisker Plot";
		}

		protected override bool HasData()
		{
			// Fewer than two values counts as no data; the drawing methods index the first and
			// last value.
			var data = GetSortedData();
			var ret = data.Count >= 2;

			return ret;
		}

		#region Graph info

		public override GraphInfo CreateGraphInfo()
		{
			var size = this.InternalArrangedSize();
			float areaW = size.Width;
			float areaH = size.Height;

			var sortedData= GetSortedData();

			double xMin = sortedData[0];
			double xMax = sortedData.Last();
			// All values equal: one unit to each side gives the plot a width.
			if (xMax == xMin)
			{
				xMin -= 1;
				xMax += 1;
			}
			// The y span is stretched so that the part below 0 takes exactly padAbove pixels. For
			// areaH 200 and padAbove 40, yMax = 2 * 200 / 160 = 2.5 and yMin = -0.5, which gives
			// 80 pixels per unit, so 0.5 units, or 40 pixels, lie below the axis.
			double y = 2;

			float padAbove = GetVerticalPixelsBelowXAxisAbovePadding();

			double yMax = y * areaH / (areaH - padAbove);
			double yMin = y - yMax;

			GraphInfo ret = new GraphInfo(
				areaW,
				areaH,
				xMin, xMax,
				yMin, y
			);

			return ret;
		}

		#endregion

		#region Graph shape

		public float GetYOffset()
		{
			// Minus half a centimetre on the main screen; used as the vertical screen offset for
			// the box and whiskers, not for the axis.
			float ret = -ScreenAdditions.ScreenCM(Screen.MainScreen, 0.5f);
			return ret;
		}

		public void DrawBoxes(GraphicsContext g)
		{
			var graphInfo = GraphInfo;

			var width = GetBoxStrokeWidth();
			var color = GetBoxColor();
			g.SetColor(color);
			g.SetStrokeWidth(width);

			var data = GetSortedData();

			double lower = data.LowerQuartile();
			double middle = data.Median();
			double upper = data.UpperQuartile();

			float offset = GetYOffset();

			// Horizontal edges of the box at y 0 and y 1, running from the lower quartile to the
			// upper quartile.
			GraphInfoDrawing.DrawOffsetLineSegment(g, graphInfo, lower, 0, upper, 0, 0, offset);
			GraphInfoDrawing.DrawOffsetLineSegment(g, graphInfo, lower, 1, upper, 1, 0, offset);
			//left line
			GraphInfoDrawing.DrawOffsetLineSegment(g, graphInfo, lower, 0, lower, 1, 0, offset);
			//middle line
			GraphInfoDrawing.DrawOffsetLineSegment(g, graphInfo, middle, 0, middle, 1, 0, offset);
			//right line
			GraphInfoDrawing.DrawOffsetLineSegment(g, graphInfo, upper, 0, upper, 1, 0, offset);
		}

		public void DrawWhiskers(GraphicsContext g)
		{
			var graphInfo = GraphInfo;

			var width = GetWhiskerStrokeWidth();
			var color = GetWhiskerColor();
			g.SetColor(color);
			g.SetStrokeWidth(width);

			var data = GetSortedData();

			// Whiskers run at mid-box height 0.5, from the smallest value to the lower quartile
			// and from the upper quartile to the largest value.
			double left = data[0];
			double right = data.Last();

			double lower = data.LowerQuartile();
			double upper = data.UpperQuartile();

			float offset = GetYOffset();

			//left whisker
			GraphInfoDrawing.DrawOffsetLineSegment(g, graphInfo, left, 0.5, lower, 0.5, 0, offset);
			//right whisker
			GraphInfoDrawing.DrawOffsetLineSegment(g, graphInfo, upper, 0.5, right, 0.5, 0, offset);
		}

		public void DrawXAxis(GraphicsContext g)
		{
			var graphInfo = GraphInfo;

			var data = GetSortedData();

			double left = data[0];
			double right = data.Last();

			// Sets no colour or stroke of its own, so it draws with whatever DrawWhiskers left on
			// g; changing the call order in DrawPlotContent changes the axis style.
			GraphInfoDrawing.DrawLineSegment(g, graphInfo, left, 0, right, 0);
		}

		#region Hashmarks

		#region Color

		public Color GetHashmarkLabelColor()
		{
			var ret = this.GetWhiskerColor();
			return ret;
		}

		#endregion

		public CommonFont GetHashmarkLabelFont()
		{
			var ret = CalculatorFonts.StatPlotContentFont();
			return ret;
		}

		public void DecorateXAxis(GraphicsContext g)
		{
			var graphInfo = GraphInfo;

			double xMin = graphInfo.XMin;
			double xMax = graphInfo.XMax;

			double dx = xMax - xMin;

			// Largest interval the helper returns for which the x span holds at least five
			// intervals.
			double roundingInterval = GraphAndPlotStatics.
				Max125OutputSatisfying(
					t => dx / t >= 5);

			// Marks go at each multiple of the interval inside the range. For xMin -1, xMax 9 and
			// interval 2, iPMin = ceil(-0.5) = 0 and iPMax = floor(4.5) = 4, giving marks at 0, 2,
			// 4, 6 and 8.
			int iPMax = (int)Math.Floor(xMax / roundingInterval);
			int iPMin = (int)Math.Ceiling(xMin / roundingInterval);

			var length = ScreenAdditions.ScreenCM(Screen.MainScreen, 0.2f);
			var color = GetHashmarkLabelColor();
			RectangleF lastLabelRect = RectangleFAdditions.NaN;
			var labelFont = GetHashmarkLabelFont();

			for(int iP = iPMin; iP <= iPMax; iP++)
			{
				double xP = iP * roundingInterval;
				string text = xP.DisplayString(this.GetNumberDisplaySettingsViaWM());
				PointF pF = graphInfo.ToScreen(new PointD(xP, 0));
				var hashmarkModel = new HashmarkModel(pF, text, true, false);

				hashmarkModel.DrawMark(g, length);

				lastLabelRect = hashmarkModel.LabelMark(
					g,
					length,
					color,
					lastLabelRect,
					RectangleFAdditions.NaN,
					this.Bounds(),
					labelFont
				);
			}
		}

		#endregion

		public override void DrawPlotContent(GraphicsContext g)
		{
			var graphInfo = GraphInfo;

			DrawBoxes(g);
			DrawWhiskers(g);
			DrawXAxis(g);
			DecorateXAxis(g);
		}

		#endregion

		public Color GetWhiskerColor()
		{
			var ret = this.BackgroundType.SuggestedForegroundColor();
			return ret;
		}

		public float GetBoxStrokeWidth()
		{
			var ret = GetWhiskerStrokeWidth();
			return ret;
		}

		public Color GetBoxColor()
		{
			var ret = GetWhiskerColor();
			return ret;
		}

		public float GetWhiskerStrokeWidth()
		{
			// About 0.03 cm wide, rounded to whole pixels.
			var ret = ScreenAdditions.ScreenCM(Screen.MainScreen, 0.03f, true);
			return ret;
		}

		public List<double> GetSortedData()
		{
			var friends = DataAndFriends;
			var column = friends.GetColumnForUnivarPlot();

			// A missing column yields an empty list, which HasData reports as no data; the list is
			// rebuilt on every call.
			var data = column?.GetDataAsSortedDoubles(this) ?? new List<double>();
			return data;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphing;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Stats
{
	/// <summary>
	/// Bars over bins of equal width, laid on the multiples of the width; each bar is as high as
	/// the count of values in its bin, with the count written above it.
	/// </summary>
	public class HistogramElement : UnivarPlotElement
	{
		/// <summary>
		/// A fixed width giving more bins than this is not drawn; the automatic width is used.
		/// </summary>
		public const int MaxBins = 1000;

		public HistogramElement(IElement parent, IGetWindowModel context, DatasetAndFriends friends) : base(parent, context, friends)
		{
		}

		public override string GetPlotName()
		{
			return "histogram";
		}

		protected override bool HasData()
		{
			return GetSortedData().Count > 0;
		}

		public List<double> GetSortedData()
		{
			var column = DataAndFriends.GetColumnForUnivarPlot();
			var data = column?.GetDataAsSortedDoubles(this) ?? new List<double>();
			// An infinite value has no bin.
			data.RemoveAll(double.IsInfinity);
			return data;
		}

		#region Bins

		/// <summary>
		/// The fixed width when the settings ask for one and it gives at most MaxBins bins,
		/// otherwise the automatic width.
		/// </summary>
		public static double GetBinWidth(DatasetUnivarPlotSettings settings, List<double> sortedData)
		{
			double width = settings.FixedHistogramBinWidth;
			if (settings.BinWidthMode == HistogramBinWidthMode.Fixed && width > 0 && !double.IsInfinity(width))
			{
				double range = sortedData.Last() - sortedData[0];
				if (range / width < MaxBins)
				{
					return width;
				}
			}
			return GetAutomaticBinWidth(sortedData);
		}

		/// <summary>
		/// The smallest width on the 1-2-5 series giving no more than log2(n) + 1 bins over the
		/// range (Sturges); all values equal give width 1.
		/// </summary>
		public static double GetAutomaticBinWidth(List<double> sortedData)
		{
			double range = sortedData.Last() - sortedData[0];
			if (!(range > 0))
			{
				return 1;
			}
			int bins = (int)Math.Ceiling(Math.Log(sortedData.Count, 2)) + 1;
			double ret = GraphAndPlotStatics.Min125OutputSatisfying(w => range / w <= bins);
			return ret;
		}

		/// <summary>
		/// Bin k holds [k * width, (k + 1) * width); with roundOppositeAtEnd a value on a bin edge
		/// goes to the bin below it, so bin k holds (k * width, (k + 1) * width].
		/// </summary>
		public static long GetBinIndex(double value, double width, bool roundOppositeAtEnd)
		{
			double q = value / width;
			var ret = roundOppositeAtEnd ? (long)Math.Ceiling(q) - 1 : (long)Math.Floor(q);
			return ret;
		}

		/// <summary>
		/// Counts per bin from the bin of the least value to the bin of the greatest;
		/// firstBinIndex is the index of the first.
		/// </summary>
		public static int[] GetBinCounts(List<double> sortedData, double width, bool roundOppositeAtEnd, out long firstBinIndex)
		{
			firstBinIndex = GetBinIndex(sortedData[0], width, roundOppositeAtEnd);
			long last = GetBinIndex(sortedData.Last(), width, roundOppositeAtEnd);
			var counts = new int[last - firstBinIndex + 1];
			foreach (double value in sortedData)
			{
				counts[GetBinIndex(value, width, roundOppositeAtEnd) - firstBinIndex]++;
			}
			return counts;
		}

		#endregion

		#region Graph info

		/// <summary>
		/// x spans the bins with a twentieth of their span to each side; y spans 0 to the highest
		/// count, with room for the axis labels below and the count labels above.
		/// </summary>
		public override GraphInfo CreateGraphInfo()
		{
			var size = this.InternalArrangedSize();
			float areaW = size.Width;
			float areaH = size.Height;

			var data = GetSortedData();
			var settings = DataAndFriends.UnivarPlotSettings;
			double width = GetBinWidth(settings, data);
			long first;
			int[] counts = GetBinCounts(data, width, settings.HistogramRoundOppositeAtEnd, out first);

			double left = first * width;
			double right = (first + counts.Length) * width;
			double margin = (right - left) / 20;

			float padBelow = GetVerticalPixelsBelowXAxisAbovePadding();
			float padAbove = GetCountLabelPixels();
			float barPixels = Math.Max(1, areaH - padBelow - padAbove);
			double unitsPerPixel = counts.Max() / (double)barPixels;

			GraphInfo ret = new GraphInfo(
				areaW,
				areaH,
				left - margin, right + margin,
				-padBelow * unitsPerPixel, counts.Max() + padAbove * unitsPerPixel
			);
			return ret;
		}

		public float GetCountLabelPixels()
		{
			var font = CalculatorFonts.HistogramLabelFont();
			var ts = WJOperatingSystem.TS;
			float ret = ts.Ascent(font) + ts.Descent(font) + Screen.MainScreen.ScreenCM(0.2f);
			return ret;
		}

		#endregion

		#region Drawing

		public Color GetForegroundColor()
		{
			return BackgroundType.SuggestedForegroundColor();
		}

		public Color GetBarColor()
		{
			return UserExpressionStore.UserEquationColor((IGetWindowModel)null, 0);
		}

		public float GetStrokeWidth()
		{
			return Screen.MainScreen.ScreenCM(0.03f, true);
		}

		public override void DrawPlotContent(GraphicsContext g)
		{
			var info = GraphInfo;
			var data = GetSortedData();
			var settings = DataAndFriends.UnivarPlotSettings;
			double width = GetBinWidth(settings, data);
			long first;
			int[] counts = GetBinCounts(data, width, settings.HistogramRoundOppositeAtEnd, out first);

			var fore = GetForegroundColor();
			var barColor = GetBarColor();
			float stroke = GetStrokeWidth();
			var labelFont = CalculatorFonts.HistogramLabelFont();
			float gap = Screen.MainScreen.ScreenCM(0.1f);

			for (int i = 0; i < counts.Length; i++)
			{
				if (counts[i] == 0)
				{
					continue;
				}
				double x0 = (first + i) * width;
				double x1 = (first + i + 1) * width;
				PointF topLeft = info.ToScreen(new PointD(x0, counts[i]));
				PointF bottomRight = info.ToScreen(new PointD(x1, 0));
				var rect = RectangleF.FromLTRB(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
				g.DrawAndFillRectangle(rect, stroke, fore, barColor);

				var label = new AttributedString(counts[i].ToString(), labelFont, fore,
					HorizontalAlignmentEnum.Center, VerticalAlignmentEnum.Bottom);
				g.DrawTextFromPoint(label, (rect.Left + rect.Right) / 2, rect.Top - gap);
			}

			g.SetColor(fore);
			g.SetStrokeWidth(stroke);
			GraphInfoDrawing.DrawLineSegment(g, info, first * width, 0, (first + counts.Length) * width, 0);
			LabelBinEdges(g, first, counts.Length, width);
		}

		/// <summary>
		/// A hashmark on every bin edge, labelled where the label does not run into the one before.
		/// </summary>
		public void LabelBinEdges(GraphicsContext g, long first, int binCount, double width)
		{
			var info = GraphInfo;
			var length = Screen.MainScreen.ScreenCM(0.2f);
			var color = GetForegroundColor();
			var font = CalculatorFonts.StatPlotContentFont();
			var numberSettings = this.GetNumberDisplaySettingsViaWM();
			RectangleF lastLabelRect = RectangleFAdditions.NaN;

			for (long k = first; k <= first + binCount; k++)
			{
				double x = k * width;
				string text = x.DisplayString(numberSettings);
				PointF p = info.ToScreen(new PointD(x, 0));
				var mark = new HashmarkModel(p, text, true, false);
				mark.DrawMark(g, length);
				var labelRect = mark.LabelMark(g, length, color, lastLabelRect, RectangleFAdditions.NaN, this.Bounds(), font);
				// A skipped label leaves the last drawn one as the one to avoid.
				if (!labelRect.IsNaN())
				{
					lastLabelRect = labelRect;
				}
			}
		}

		#endregion
	}
}

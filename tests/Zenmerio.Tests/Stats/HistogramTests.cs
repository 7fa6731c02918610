/*
 * Checks how HistogramElement picks a bin width from the plot settings and counts the values 1, 2,
 * 2, 3, 7 into bins of that width.
 */
using System.Collections.Generic;
using Xunit;
using Zenmerio.Calculator.Core.Graphics.Stats;
using Zenmerio.Calculator.Core.Maths.Stats;

namespace Zenmerio.Tests.Stats {
	/// <summary>The bins the histogram screen draws from a dataset column.</summary>
	public class HistogramTests {
		static readonly List<double> Data = new List<double> { 1, 2, 2, 3, 7 };

		[Fact]
		public void AutomaticBinsCountTheValuesAndEdgeValuesGoUpUnlessRoundedOpposite() {
			// Five values allow log2(5)+1 = 4 bins over the range 6: the 1-2-5 width is 2.
			var width = HistogramElement.GetBinWidth(new DatasetUnivarPlotSettings(), Data);
			Assert.Equal(2, width);
			// Read as bins of width 2 starting at 0: 1 falls in the first bin, 2, 2 and 3 in the
			// second, and 7 in the fourth. When true, the 2s fall into the first bin instead.
			Assert.Equal(new[] { 1, 3, 0, 1 }, HistogramElement.GetBinCounts(Data, width, false, out var first));
			Assert.Equal(0, first);
			Assert.Equal(new[] { 3, 1, 0, 1 }, HistogramElement.GetBinCounts(Data, width, true, out first));
		}

		[Fact]
		public void FixedWidthHoldsUnlessItGivesTooManyBins() {
			var settings = new DatasetUnivarPlotSettings { BinWidthMode = HistogramBinWidthMode.Fixed, FixedHistogramBinWidth = 0.5 };
			Assert.Equal(0.5, HistogramElement.GetBinWidth(settings, Data));
			settings.FixedHistogramBinWidth = 0.001;
			// A width of 0.001 over the range 6 would give 6000 bins, so the automatic width of 2
			// is used instead.
			Assert.Equal(2, HistogramElement.GetBinWidth(settings, Data));
		}
	}
}

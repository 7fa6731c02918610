/*
 * Holds how one column is plotted and moves each value to or from a table through
 * DoPerformOperation, which looks each up by its key below and uses the given default when the key
 * is absent; the bin width starts at 1 to agree with that default.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
	/// <summary>
	/// How one column of a dataset is plotted on its own (histogram, box and whisker plot).
	/// </summary>
	public class DatasetUnivarPlotSettings : DictionaryOperationTarget
	{
		public const string ColumnIndexKey = "UnivarColumnIndex";
		public const string BinWidthModeKey = "HistogramBinWidthMode";
		public const string FixedHistogramBinWidthKey = "FixedHistogramBinWidth";
		public const string HistogramRoundOppositeAtEndKey = "HistogramRoundOppositeAtEnd";

		public int ColumnIndex { get; set; }
		public HistogramBinWidthMode BinWidthMode { get; set; }
		public double FixedHistogramBinWidth { get; set; }
		public bool HistogramRoundOppositeAtEnd { get; set; }

		public DatasetUnivarPlotSettings()
		{
			// Same default of 1 that DoPerformOperation applies on a missing key.
			FixedHistogramBinWidth = 1;
		}

		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			// DatasetAndFriends.GetColumnForUnivarPlot uses this index to pick the plotted column.
			ColumnIndex = op.PerformInt(ColumnIndex, ColumnIndexKey, 0);
			BinWidthMode = (HistogramBinWidthMode)op.PerformInt((int)BinWidthMode, BinWidthModeKey, (int)HistogramBinWidthMode.Automatic);
			FixedHistogramBinWidth = op.PerformDouble(FixedHistogramBinWidth, FixedHistogramBinWidthKey, 1);
			HistogramRoundOppositeAtEnd = op.PerformBool(HistogramRoundOppositeAtEnd, HistogramRoundOppositeAtEndKey, false);
		}
	}
}

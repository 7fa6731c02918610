/*
 * Holds the range of the parametric parameter t and the interval count, read from or written to a
 * key-value table. The defaults are t from 0 to 10 with 1000 intervals.
 */
using Zenmerio.Common;
using IF = Zenmerio.Common.IFlexibleDictionary;
using DictionaryOperation = Zenmerio.Common.DictionaryOperation;
namespace Zenmerio.Calculator.Core { 
	public class ParametricGraphSettings : DictionaryOperationTarget {
		private const string NParametricIntervalsKey = "NParametricIntervals";
		private const string TStartKey = "TStart";
		private const string TEndKey = "TEnd";


		public int NIntervals { get; set; }


		public double TStart { get; set; }

		public double TEnd { get; set; }
		/// <summary>
		/// The constructor sets nothing, so every value stays zero until an operation runs.
		/// </summary>
		public ParametricGraphSettings() { }
		protected override void DoPerformOperation(DictionaryOperation op, bool recursive) {
			TStart = op.PerformDouble(TStart, TStartKey, 0);
			TEnd = op.PerformDouble(TEnd, TEndKey, 10);
			NIntervals = op.PerformInt(NIntervals, NParametricIntervalsKey, 1000);
		}
	}
}

/*
 * Holds the polar angle range, the gridline geometry and the interval count, read from or written
 * to a key-value table. The defaults are 0 to 2π, geometry 0 and 500 intervals.
 */
using Zenmerio.Common;
using System;

namespace Zenmerio.Calculator.Core { 
	public class PolarGraphSettings : DictionaryOperationTarget {
		public const string StartThetaKey = "StartTheta";
		public const string EndThetaKey = "EndTheta";
		public const string GridlinesGeometryKey = "PolarGridlinesGeometry";
		public const string NPolarIntervalsKey = "NPolarIntervals";

		public double StartTheta { get; set; }
		public double EndTheta { get; set; }
		public GridlinesGeometry GridlinesGeometry { get; set; }


		public int NIntervals { get; set; }



		/// <summary>
		/// EndTheta defaults to a full turn of 2π radians, so a new table graphs one complete
		/// revolution.
		/// </summary>
		protected override void DoPerformOperation(DictionaryOperation op, bool recursive) {
			StartTheta = op.PerformDouble(StartTheta, StartThetaKey, 0);
			EndTheta = op.PerformDouble(EndTheta, EndThetaKey, 2 * Math.PI);
			GridlinesGeometry = (GridlinesGeometry)op.PerformInt((int)GridlinesGeometry, GridlinesGeometryKey, 0);
			NIntervals = op.PerformInt(NIntervals, NPolarIntervalsKey, 500);
		}
	}
}

/*
 * Float span given by start and width, with containment tests and a helper that computes a scroll
 * position to bring one span into another.
 */
using System;
using System.Linq;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common
{
	public class IntervalF
	{
		public float Start { get; set; }

		public float Width { get; set; }

		public float End { get { return this.Start + this.Width; } }


		public override string ToString ()
		{
			var result = CommonDebug.CombineDebugString ("IntervalF",
				Start, Width);
			return result;

		}

		public IntervalF (
			float start,
			float width
		)
		{
			this.Start = start;
			this.Width = width;
		}

		/// <summary>
		/// Non-strict allows shared endpoints, so equal intervals contain each other; strict needs
		/// both ends strictly inside.
		/// </summary>
		public bool Contains (
			IntervalF otherInterval,
			bool strict = false
		)
		{
			bool check;
			if (strict) {
				check = this.Start < otherInterval.Start && this.End >
					otherInterval.End;
			} else {
				check = this.Start <= otherInterval.Start && this.End >=
					otherInterval.End;
			}
			return check;
		}
	}


	public static class IntervalFAdditions
	{
		/// <summary>
		/// Unless one interval contains the other, aligns start edges if showInteval begins
		/// earlier, otherwise end edges if it ends later. Example: initial start 10 width 20, show
		/// start 25 width 10: start shift 15, end shift 5, so the result is startPosition + 5.
		/// </summary>
		public static float ScrollTarget (
			this IntervalF initialInterval,
			float startPosition,
			IntervalF showInteval)
		{
			var result = startPosition;
			if (!initialInterval.Contains (showInteval) && !showInteval.Contains
				(initialInterval)) {
				float positionShift = showInteval.Start - initialInterval.Start;
				float positionShiftEnd = showInteval.End - initialInterval.End;
				if (positionShift < 0) {
					result = startPosition + positionShift;
				} else if (positionShiftEnd > 0) {
					result = startPosition + positionShiftEnd;
				}
			}
			return result;
		}
	}
}

using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Gestures
{
	/// <summary>
	/// Receives whole touch sequences: began, moved, then ended or cancelled. Every list is sorted
	/// top to bottom and then left to right, so index zero is the topmost touch. Handlers return
	/// true to claim the touches; a cancel cannot report back, so it has no result.
	/// </summary>
	public interface ITouchHandler
	{
		/// <summary>
		/// Returns true if this element handled the set of touches, false otherwise
		/// </summary>
		/// <param name="locationsOfSortedTouches">Locations of sorted touches, from top to bottom and left to right</param>
		bool TouchesBegan(List<PointF> locationsOfSortedTouches);

		/// <summary>
		/// Returns true if this element handled the set of touches, false otherwise
		/// </summary>
		/// <param name="locationsOfSortedTouches">Locations of sorted touches, from top to bottom and left to right</param>
		bool TouchesMoved(List<PointF> locationsOfSortedTouches);

		/// <summary>
		/// Returns true if this element handled the set of touches, false otherwise
		/// </summary>
		/// <param name="locationsOfSortedTouches">Locations of sorted touches, from top to bottom and left to right</param>
		bool TouchesEnded(List<PointF> locationsOfSortedTouches);

		/// <summary>
		/// Id like to return a bool for this one too but there is no clear way to do that in android at this level of abstraction; on Android could do ev.sendCancelEvent() but seems easier to return void like this for now.
		/// </summary>
		/// <param name="locationsOfSortedTouches">Locations of sorted touches, from top to bottom and left to right</param>
		void TouchesCancelled(List<PointF> locationsOfSortedTouches);
	}
}

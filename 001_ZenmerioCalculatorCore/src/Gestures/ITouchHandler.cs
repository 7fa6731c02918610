using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Gestures;

namespace Zenmerio.Calculator.Core.Gestures
{
	/**
	 * Receives touches from the OS and uses the provided UITargetTree to send touch commands
	 * to the correct elements of the UI framework.
	 * 
	 * Why use touch events?  It's a good idea to leave the OS gestures alone.
	 */
	public interface ITouchHandler
	{
		/// <summary>
		/// Each call gets the points of the touches, already sorted; Began, Moved and Ended return
		/// a Boolean, but Cancelled returns nothing.
		/// </summary>
		Boolean TouchesBegan(List<PointF> locationsOfSortedTouches);
		Boolean TouchesMoved(List<PointF> locationsOfSortedTouches);
		Boolean TouchesEnded(List<PointF> locationsOfSortedTouches);
		void TouchesCancelled(List<PointF> locationsOfSortedTouches);
	}
}

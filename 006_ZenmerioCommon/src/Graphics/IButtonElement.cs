/*
 * Button contract on top of IPressableElement, adding a touches-in-progress flag, a depress
 * callback, interrupt timer control, a query for whether the current touch sequence was handled as
 * an interrupt, and direct calls into base touch handling.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// A subclass of IElement that knows how to handle gestures
	/// </summary>
	public interface IButtonElement : IPressableElement
	{
		bool TouchesInProgress { get; set; }

		/// <value>The depress listener.</value>
		Action<IButtonElement> DepressAction { get; }
		void StopInterruptTimer();
		/// <summary>
		/// Each CallBase method takes the same sorted touch list as its ITouchHandler counterpart;
		/// Began, Moved and Ended return whether the touches were handled, Cancelled returns
		/// nothing.
		/// </summary>
		bool CallBaseTouchesBegan(List<PointF> locationsOfSortedTouches);
		bool GetCurrentTouchSequenceHandledAsInterrupt();
		void CallBaseTouchesCancelled(List<PointF> locationsOfSortedTouches);
		bool CallBaseTouchesMoved(List<PointF> locationsOfSortedTouches);
		bool CallBaseTouchesEnded(List<PointF> locationsOfSortedTouches);
	}
}

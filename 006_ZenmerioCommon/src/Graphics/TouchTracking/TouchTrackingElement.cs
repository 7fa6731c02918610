/*
 * Turns a held touch into repeated callbacks that report where the touch sits as a fraction of the
 * element's size. The first touch fires at once and starts a repeating timer. Later moves only
 * update LastTouchLocation, which the timer's next Fire reads. Ending or cancelling the touch
 * disposes the timer and tells the handler tracking has ended.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common.Graphics.TouchTracking
{
    public class TouchTrackingElement : Element
    {
		public override bool ExpectsParent() { return false; }

		public WeakReference<ITouchTrackingHandler> HandlerReference { get; set; }
		
		public TouchTrackingElement(IElement parent, ITouchTrackingHandler handler) : base(parent)
        {
			// LastTouchLocation starts as NaN, which fails the non-negative check in Fire, so
			// nothing fires before a touch arrives.
			LastTouchLocation = PointFAdditions.NaN;
			MillisecondsRepeatTime = 300;
			HandlerReference = new WeakReference<ITouchTrackingHandler>(handler);
		}

		public PointF LastTouchLocation { get; set; }

		public int MillisecondsRepeatTime { get; set; }
		Timers.Timer RepeatTimer { get; set; }
		/// <summary>
		/// Tracking counts as active exactly while a timer exists.
		/// </summary>
		public bool InterpretingTouches => RepeatTimer != null;

		public void DoFire(float xProportion, float yProportion)
		{
			ITouchTrackingHandler handler = HandlerReference.TryGetTarget();
			handler?.HandleTouchTrack(xProportion, yProportion);
		}

		public void Fire()
		{
			SizeF arrangedSize = GetArranged().Size;
			bool sane = SizeFAdditions.IsSane(arrangedSize);
			if(sane)
			{
				PointF position = LastTouchLocation;
				if(position.X >= 0 && position.Y >= 0)
				{
					// A touch at (50, 20) in a 200 by 100 area reports 0.25 and 0.2. Points left
					// of or above the element are not reported.
					float xProportion = position.X/arrangedSize.Width;
					float yProportion = position.Y/arrangedSize.Height;
					DoFire(xProportion, yProportion);
				}
			}
		}

		void HandleTouches(List<PointF> locationsOfSortedTouches)
		{
			if(!locationsOfSortedTouches.IsNullOrEmpty())
			{
				// Only the first touch of the sorted list is tracked.
				PointF firstTouchLocation = locationsOfSortedTouches.First();
				LastTouchLocation = firstTouchLocation;
				if(!InterpretingTouches)
				{
					Fire();
					int timeInterval = MillisecondsRepeatTime;
					// The timer is built with MillisecondsRepeatTime, 300 by default, for both of
					// its interval arguments and calls Fire each time.
					RepeatTimer = new Timers.Timer(() => { Fire(); }, timeInterval, timeInterval);
				}
			}
		}

		public override bool TouchesBegan(List<PointF> locationsOfSortedTouches)
		{
			HandleTouches(locationsOfSortedTouches);
			return true;
		}

		public override bool TouchesMoved(List<PointF> locationsOfSortedTouches)
		{
			HandleTouches(locationsOfSortedTouches);
			return true;
		}

		public void StopInterpreting()
		{
			RepeatTimer?.Dispose();
			// Clearing the timer lets the next touch start a new round of tracking.
			RepeatTimer = null;
			ITouchTrackingHandler handler = HandlerReference.TryGetTarget();
			handler?.TouchTrackingEnded();
		}

		public override bool TouchesEnded(List<PointF> locationsOfSortedTouches)
		{
			StopInterpreting();
			return true;
		}

		public override void TouchesCancelled(List<PointF> locationsOfSortedTouches)
		{
			StopInterpreting();
			return;
		}

		public override System.Drawing.Color GetBackgroundColor() { return System.Drawing.Color.Green; }
	}
}

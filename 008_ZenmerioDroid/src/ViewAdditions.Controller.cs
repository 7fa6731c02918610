/*
 * Reads the position of the pointer at a given index in a motion event as a PointF, relative to
 * the view that received the event.
 */
using Android.Views;
using Common = Zenmerio.Common;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;

using Android.Animation;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Content.Res;
using System.Drawing;

namespace Zenmerio.Droid
	{
	public static class MotionEventAdditions
		{
		public static PointF GetPoint(this MotionEvent motion, int index)
			{
			var x = motion.GetX(index);
			var y = motion.GetY(index);
			var point = new PointF(x, y);
			return point;
			}
		}
	}

/*
 * Records how close a touch is to a cursor position, as a candidate index and the squared distance
 * to it. A distance of -1 marks no result, and Closer keeps the nearer of two results.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public class TouchToCursorInfo : IDebugString
	{
		public override String ToString()
		{
			if (IsNone())
			{
				return "|none|";
			}
			// Negative distances other than -1 are shown as invalid.
			if (DistanceSquared < 0)
			{
				return "|invalid TouchToCursor|";
			}
			// Shows the distance, not its square, truncated to an integer: 30 prints as 5.
			return $"|{Index}, {(int)Math.Sqrt(DistanceSquared)}|";
		}

		public String ToDebugString()
		{
			return ToString();
		}

		public float DistanceSquared { get; set; }
		public float Index { get; set; }

		public TouchToCursorInfo(float index, float distanceSquared)
		{
			Index = index;
			DistanceSquared = distanceSquared;
		}

		public bool IsNone()
		{
			if (DistanceSquared == -1)
			{
				return true;
			}
			return false;
		}

		public static TouchToCursorInfo Closer(TouchToCursorInfo info1, TouchToCursorInfo info2)
		{
			if (info1 == null)
			{
				return info2;
			}
			if (info2 == null)
			{
				return info1;
			}
			if (info1.IsNone())
			{
				return info2;
			}
			if (info2.IsNone())
			{
				return info1;
			}
			// Ties go to info2, since only a strictly smaller distance keeps info1.
			if (info1.DistanceSquared < info2.DistanceSquared)
			{
				return info1;
			}
			return info2;
		}

	}
    

    public static class TouchToCursorInfoAdditions
    {
        public static bool IsNullOrNone(this TouchToCursorInfo info)
        {
            if (info == null) return true;
            return info.IsNone();
        }


    }

	public static class TouchToCursorInfos
	{

		public static TouchToCursorInfo Get(float index, float distanceSquared)
		{
			return new TouchToCursorInfo(index, distanceSquared);
		}

		public static TouchToCursorInfo GetSquared(float index, float distance)
		{
			// Squares the distance, so 3 becomes 9, and a negative distance also comes out
			// positive.
			return Get(index, distance * distance);
		}

		public static TouchToCursorInfo None()
		{
			return Get(-1, -1);
		}

	}

}

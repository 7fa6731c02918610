/*
 * Gives the cursor's starting state and reads or advances its blink phase. An editing cursor
 * starts in BlinkingOnLong, then each PerformBlink swaps BlinkingOn and BlinkingOff, while steady
 * On and Off never change.
 */
using System;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Graphics
{
	public static class CursorStates
	{
		public static CursorState InitialState(bool editing)
		{
			return editing ? CursorState.BlinkingOnLong : CursorState.Off;
		}
	}

	static class CursorStateAdditions
	{
		public static bool IsBlinking(this CursorState state)
		{
			switch (state)
			{
				case CursorState.Off:
				case CursorState.On:
					return false;
				case CursorState.BlinkingOff:
				case CursorState.BlinkingOn:
				case CursorState.BlinkingOnLong:
					return true;
				default:
					// An undefined CursorState value, such as one cast from an int, throws here
					// and in the two methods below.
					throw new NotSupportedException();
			}
		}

		public static bool IsOn(this CursorState state)
		{
			switch (state)
			{
				case CursorState.On:
					return true;
				case CursorState.Off:
					return false;
				case CursorState.BlinkingOff:
					return false;
				case CursorState.BlinkingOn:
					return true;
				case CursorState.BlinkingOnLong:
					return true;
				default:
					throw new NotSupportedException();
			}
		}

		public static CursorState PerformBlink(this CursorState state)
		{
			switch (state)
			{
				case CursorState.BlinkingOff: return CursorState.BlinkingOn;
				case CursorState.BlinkingOn: return CursorState.BlinkingOff;
				// PerformBlink never returns BlinkingOnLong, so the long visible phase lasts for a
				// single blink only.
				case CursorState.BlinkingOnLong: return CursorState.BlinkingOn;
				case CursorState.On: return CursorState.On;
				case CursorState.Off: return CursorState.Off;
				default:
					throw new NotSupportedException();
			}
		}
	}
}

/*
 * Extension methods on AngleMode that give each mode's added significant figures and switch
 * between radians and degrees.
 */
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core
{
	internal static class AngleModeAdditions
	{
		public static int GetDeltaSigFigs(this AngleMode mode)
		{
			switch (mode) {
			case AngleMode.Radians:
				return 0;
			case AngleMode.Degrees:
				return 2;
			default:
				throw new BreakingException();
			}
		}

		public static AngleMode Toggle(this AngleMode mode)
		{
			// Anything but Radians maps to Radians.
			return (mode == AngleMode.Radians) ? AngleMode.Degrees : AngleMode.Radians;
		}
	}
}

using System;

namespace Zenmerio.Common
{
	/// <summary>
	/// Physical lengths converted to drawing units on a screen.
	/// </summary>
	public static class ScreenAdditions
	{
		/// <summary>
		/// inches times the screen's units per inch, rounded to a whole unit when round is true.
		/// For example, 0.5 inch at 320 per inch gives 160.
		/// </summary>
		public static float ScreenInches(this Screen screen, float inches = 1, bool round = false)
		{
			var result = inches * screen.ScreenInch;
			if (round)
			{
				result = result.RoundToFloat();
			}
			return result;
		}

		/// <summary>
		/// 2.54 centimetres make an inch: 1 cm at 254 per inch gives 100.
		/// </summary>
		public static float ScreenCM(this Screen screen, float cm = 1, bool round = false)
		{
			return screen.ScreenInches(cm / 2.54f, round);
		}

		public static float ScreenMM(this Screen screen, float mm = 1, bool round = false)
		{
			return screen.ScreenCM(mm / 10, round);
		}
	}
}

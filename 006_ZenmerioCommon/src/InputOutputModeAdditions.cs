/*
 * Parses an InputOutputMode by exact, case-sensitive member name; null or unmatched text yields
 * Decimal.
 */
using System;

namespace Zenmerio.Common
{
	public static class InputOutputModeAdditions
	{
		public static InputOutputMode FromString(string s)
		{
			InputOutputMode result = InputOutputMode.Decimal;
			
			foreach (InputOutputMode mode in Enum.GetValues(typeof(InputOutputMode)))
			{
				if (mode.ToString() == s)
				{
					result = mode;
					break;
				}
			}

			return result;
		}
	}
}

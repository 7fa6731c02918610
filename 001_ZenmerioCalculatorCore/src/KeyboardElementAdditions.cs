/*
 * Finds the first button on a keyboard that meets a condition, returning null for a null keyboard
 * or when nothing matches, and in that case hitting the not-found breakpoint unless assertExists
 * is false.
 */
using System;
using System.Linq;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	internal static class KeyboardElementAdditions
	{
		public static ButtonElement FirstButton(this KeyboardElement keyboard, Predicate<ButtonElement> condition, bool assertExists = true)
		{
			ButtonElement result = null;
			if (keyboard != null)
			{
				result = keyboard.Buttons.FirstOrDefault(b => condition(b));
			}
			if (assertExists && result == null)
			{
				CommonDebug.NotFoundBreakPoint();
			}
			return result;
		}
	}
}

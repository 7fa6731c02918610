/*
 * Maps each new-function button state to its label text; any unlisted state gets an empty string.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
	static class NewFunctionButtonStateAdditions
	{
		public static string GetText(this NewFunctionButtonState state) {
			switch (state) {
				case NewFunctionButtonState.GiveUp:
					return "give up";
				case NewFunctionButtonState.NewFunction:
					return "new function";
				default:
					return "";
			}
		}
	}
}

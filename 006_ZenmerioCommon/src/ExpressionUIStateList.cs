/*
 * Helpers for lists of expression UI states. One applies a style sheet to every item of a
 * sequence; the other wraps a constant text state in a new single-item list.
 */
using System.Collections.Generic;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Common
{
	public static class ExpressionUIStateListAdditions
	{
		/// <summary>
		/// Enumerates the sequence once and calls SetStyleSheet on each item in order. An empty
		/// sequence does nothing.
		/// </summary>
		public static void SetStyleSheet<T>(
			this IEnumerable<T> list, IStyleSheet sheet
		) where T: IStylable
		{
			foreach (var item in list) {
				item.SetStyleSheet(sheet);
			}
		}
	}

	public static class ExpressionUIStateLists
	{
		public static List<IExpressionUIState> Constant (string text)
		{
			return new List<IExpressionUIState> {
				TextExpressionUIStates.Constant(text)
			};
		}
	}
}

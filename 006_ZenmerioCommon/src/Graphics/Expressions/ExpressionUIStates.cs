/*
 * Factory helpers that build Row and Column lists of expression states. They avoid putting a
 * second row around an entry that is already a row, and can optionally add constant parenthesis
 * texts around the entries.
 */
#region

using System.Linq;
using Zenmerio.Calculator.Core.Expressions;

#endregion

namespace Zenmerio.Common.Graphics.Expressions
{
	public static class ExpressionUIStates
	{
		public static ExpressionUIStateList Row(params IExpressionUIState[] entries)
		{
			var result = new ExpressionUIStateList(entries, ExpressionUIStateType.Row);
			return result;
		}

		/// <summary>
		/// A single entry that is already a Row list is returned as it is, so repeated wrapping
		/// does not nest rows. Anything else becomes a new Row, including a lone Column list or
		/// zero entries.
		/// </summary>
		public static ExpressionUIStateList RowIfNeeded(params IExpressionUIState[] entries)
		{
			if (entries.Count() == 1)
			{
				var first = entries.First();
				var list = first as ExpressionUIStateList;
				if (list != null && first.StateType == ExpressionUIStateType.Row)
				{
					return list;
				}
			}

			return Row(entries);
		}

		public static ExpressionUIStateList RowIfNeeded(bool wrapInParens,
			params IExpressionUIState[] entries)
		{
			// The brackets are added before the single-row check, so with wrapInParens there are
			// at least three entries and a new Row is always built.
			if (wrapInParens)
			{
				var menu = entries.ToList();
				menu.Insert(0, TextExpressionUIStates.Constant("("));
				menu.Add(TextExpressionUIStates.Constant(")"));
				entries = menu.ToArray();
			}

			return RowIfNeeded(entries);
		}

		public static ExpressionUIStateList RowIfNeededSingleton(this IExpressionUIState entry)
		{
			return RowIfNeeded(entry);
		}

		public static ExpressionUIStateList Column(params IExpressionUIState[] entries)
		{
			return new ExpressionUIStateList(entries, ExpressionUIStateType.Column);
		}
	}
}

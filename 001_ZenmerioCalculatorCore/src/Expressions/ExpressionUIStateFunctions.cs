/*
 * Helpers that decorate the entries of a system-of-equations row before display. A text entry gets
 * its variable name attached, and an equals sign can be inserted before the last entry of a row.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Expressions;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Expressions
{
	public static class ExpressionUIStateFunctions
	{
		public static IExpressionUIState PrepSystemOfEquationsListEntry(
			IExpressionUIState entry,
			int columnIndex,
			List<string> variableNames)
		{
			var textEntry = entry as TextExpressionUIState;

			if (textEntry == null)
			{
				return entry;
			}

			var term = variableNames.SafeEntry(columnIndex, "");
			var termDisplay = textEntry.GetPrivateText();
			var isForeground = textEntry.Editing;
			// Column 0 and any column without a variable never get a forced plus; for example,
			// column 1 with term "y" sets fixDefault to true.
			var fixDefault = columnIndex > 0 && !string.IsNullOrEmpty(term);

			// An entry being edited keeps its own text and is framed in a row: a plus sign (empty
			// when the text starts with "-" or fixDefault is false), then the entry, then the
			// variable name. The new row takes over the entry's parent.
			if (isForeground)
			{
				//Insert invisible "+" symbol when needed.
				IExpressionUIState output;
				var parent = textEntry.GetParent();
				var plusExpression = TextExpressionUIStates.Constant(termDisplay.StartsWithInvariant("-")
					|| !fixDefault ? "" : "+");
				var constantExpression = TextExpressionUIStates.Constant(term);
				plusExpression.SetStyleSheet(CalculatorStyleSheets.NoPadding);
				constantExpression.SetStyleSheet(CalculatorStyleSheets.NoPadding);
				output = ExpressionUIStates.Row(plusExpression, textEntry, constantExpression);
				output.SetParent(parent);
				return output;
			}

			if (!isForeground)
			{
				//Background
				if (string.IsNullOrWhiteSpace(termDisplay)
					|| termDisplay == "-")
				{
					// A background entry with a blank or lone "-" coefficient is formatted with 0
					// instead.
					termDisplay = "0";
				}
			}

			string newTermString;
			if (term == "")
			{
				newTermString = ExpressionStringAdditions.TermDisplayString(termDisplay, "");
			}
			else
			{
				newTermString =
					ExpressionStringAdditions.TermDisplayString(
						termDisplay, term, fixDefault, false, isForeground);
				//If we're in the background, do nothing to the cursor index.
				var plusChar = "+";
				if (isForeground &&
					StringAdditions.PrefixCount(newTermString, plusChar) >
						StringAdditions.PrefixCount(termDisplay, plusChar))
				{
					textEntry.CursorIndex = textEntry.CursorIndex + 1;
				}
			}
			textEntry.Text = newTermString;
			return textEntry;
		}

		public static List<IExpressionUIState> InsertEqualsSign(List<IExpressionUIState> list)
		{
			int newLength = list.SafeCount();
			if (newLength > 0)
			{
				var equalsExpression = TextExpressionUIStates.Constant(" = ");
				// Inserting at newLength - 1 turns [a, b, c] into [a, b, " = ", c]; an empty list
				// is returned unchanged.
				list.Insert(newLength - 1, equalsExpression);
			}
			return list;
		}
	}
}

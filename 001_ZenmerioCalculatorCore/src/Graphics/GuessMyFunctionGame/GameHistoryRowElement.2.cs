using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
	/// <summary>
	/// One row of game history: the mystery expression, whether it was guessed, and the guess
	/// count, all drawn in green if guessed and red if not.
	/// </summary>
	public class GameHistoryRowElement : FixedWidthRowElement<IElement>
	{
	    public GameHistoryRowElement(GuessMyFunctionGameTurnHistory turnHistory)
		{
			TurnHistory = turnHistory;
			// Children are built once here from the turn history, so later changes to TurnHistory
			// do not rebuild them.
			CreateChildren();
		}

		public GuessMyFunctionGameTurnHistory TurnHistory { get; set; }

		public TextElement FunctionElement { get; set; }

		public TextElement GuessedElement { get; set; }

		public TextElement NGuessesElement { get; set; }

		public Color TextColor
		{
			get
			{
				var turnHistory = TurnHistory;
				var guessed = turnHistory.Guessed;
				Color result;

				if (guessed)
				{
					result = Color.Green;
				}
				else
				{
					result = Color.Red;
				}

				return result;
			}
		}

		public void CreateChildren()
		{
			var turnHistory = TurnHistory;
			var textColor = TextColor;

			var functionString = turnHistory.MysteryExpression;
			var font = PCLFonts.GameHistoryRowFont;
			var functionElement = new TextElement(functionString, font, textColor);
			FunctionElement = functionElement;

			var guessed = turnHistory.Guessed;
			var guessedString = guessed ? "yes" : "no";
			var guessedElement = new TextElement(guessedString, font, textColor);
			GuessedElement = guessedElement;

			var guessesToSolve = turnHistory.GuessesToSolve;
			// The guess count is shown only for a guessed turn; otherwise the cell is left empty
			// so it is not read as a count.
			var nGuessesString = guessed ? guessesToSolve.ToString() : string.Empty;
			var nGuessesElement = new TextElement(nGuessesString, font, textColor);
			NGuessesElement = nGuessesElement;

			var children = new List<IElement> { functionElement, guessedElement, nGuessesElement };
			Children = children;
		}

		public override int? GetWidthForChild(IElement child, int childIndex, float myInternalWidth)
		{
			// Matching is by reference, so only the element instances built in CreateChildren are
			// told apart.
			if (ReferenceEquals(child, FunctionElement))
			{
				// The function column gets a null width while the other two get fixed widths.
				return null;
			}
			else if (ReferenceEquals(child, GuessedElement))
			{
				var pointSize = PCLFonts.GameHistoryRowFont.PointSize;
				// Width scales with the font, for example a 20 point font gives 52 pixels,
				// truncated by the int cast.
				var result = 2.6f * pointSize;

				return (int)result;
			}
			else
			{
				// Every child other than the function and guessed elements gets twice the point
				// size, for example 40 for a 20 point font.
				var pointSize = PCLFonts.GameHistoryRowFont.PointSize;
				var result = 2.0f * pointSize;

				return (int)result;
			}
		}
	}
}

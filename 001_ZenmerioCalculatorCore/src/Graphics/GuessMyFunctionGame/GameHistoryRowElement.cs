/*
 * One row of the guess-my-function history: text cells for the mystery expression, whether it was
 * guessed, and the guess count, all green for a guessed turn and red otherwise. The children are
 * built once in the constructor from the turn history. GetWidthForChild leaves the function cell
 * unsized but caches its requested width. The guessed cell's width is derived from that cached
 * value, or falls back when it is -1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
	internal partial class GameHistoryRowElement : FixedWidthRowElement<IElement>
	{
		public Color TextColor
		{
			get
			{
				Color ret;
				if (TurnHistory.Guessed)
				{
					ret = Color.Green;
				}
				else
				{
					ret = Color.Red;
				}
				return ret;
			}
		}

		public void CreateChildren()
		{
			var row = this.TurnHistory;
			var color = this.TextColor;
			
			var functionElement = new TextElement(this, row.MysteryExpression, CalculatorFonts.GameHistoryRowFont(), color);
			this.FunctionElement = functionElement;

			var guessed = row.Guessed;
			// The guessed cell shows "yes" or "no", and an unguessed turn gets an empty count.
			string guessedText = guessed ? "yes" : "no";
			var guessedElement = new TextElement(this, guessedText, CalculatorFonts.GameHistoryRowFont(), color);
			this.GuessedElement = guessedElement;

            int guessesToSolve = row.GuessesToSolve;
			var guessesText = guessed ? guessesToSolve.ToString() : "";
			var guessesElement = new TextElement(this, guessesText, CalculatorFonts.GameHistoryRowFont(), color);
			this.NGuessesElement = guessesElement;

			this.Children = new List<IElement>
            {
                functionElement,
				guessedElement,
                guessesElement
            };
        }

		public GameHistoryRowElement(IElement parent, GuessMyFunctionGameTurnHistory turnHistory)
			: base(parent)
		{
			this.TurnHistory = turnHistory;
			CreateChildren();
		}

		public override int? GetWidthForChild(IElement child, int childIndex, float myInternalWidth)
		{
			// Returns null so the function cell takes the remaining width; its requested width is
			// text bounds plus horizontal padding, rounded up.
			if (Object.ReferenceEquals(child, this.FunctionElement))
			{
				var attributedText = this.FunctionElement.AttributedText;
				var reqSize = WJOperatingSystem.TS.BoundingSize(attributedText);
				float padWidth = (float)FunctionElement.GetPadding().LinearWidth();
				this.CachedFunctionElementRequestedWidth = (reqSize.Width + padWidth).RoundUpToInt();
				return null;
			}
			else if (Object.ReferenceEquals(child, this.GuessedElement))
			{
				float pnt = CalculatorFonts.GameHistoryRowFont().GetPointSize();
				float textWidthAdditional = pnt * 2;
				// Example: point size 10, internal width 200 and cached width 120 give
				// 200-120-20=60, which is clamped to 26..56, so 56.
				float preferredWidth = this.CachedFunctionElementRequestedWidth != -1 ? myInternalWidth - this.CachedFunctionElementRequestedWidth - textWidthAdditional : pnt * 3.6f;
				var ret = preferredWidth.RestrictToRange(pnt.MultiplyAndRound(2.6f, false), pnt.MultiplyAndRound(5.6f, false));
				return (int)ret;
			}
            // Any other child, here the guess-count cell, gets twice the point size, truncated to
            // int.
            float pnt2 = CalculatorFonts.GameHistoryRowFont().GetPointSize();
			return (int)(2 * pnt2);
		}
	}
}

/*
 * Header row for the history table: three white text labels on the title-bar background colour, at
 * least as tall as a title bar. The function label is left unsized by GetWidthForChild, while each
 * other label is measured at the available width and given that width plus one.
 */
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
	internal partial class GameHistoryTitleElement  : FixedWidthRowElement<TextElement>
	{
		public void CreateChildren()
		{
			var functionElement = new TextElement(this, "function", CalculatorFonts.GameHistoryTitleFont(), Color.White);
			var guessedElement = new TextElement(this, "guessed?", CalculatorFonts.GameHistoryTitleFont(), Color.White);
			var guessesElement = new TextElement(this, "guesses", CalculatorFonts.GameHistoryTitleFont(), Color.White);

			// The function label gets different padding from the other two, which share one
			// thickness.
			functionElement.SetPadding(ThicknessF.ProportionalThicknessCM(0.2f, 0, 0.1f, 0));
			ThicknessF padding = ThicknessF.ProportionalThicknessCM(0.1f, 0f, 0.1f, 0f);
			guessedElement.SetPadding(padding);
			guessesElement.SetPadding(padding);

			this.Add(functionElement);
			this.Add(guessedElement);
			this.Add(guessesElement);
			this.FunctionElement = functionElement;
			this.GuessedElement = guessedElement;
			this.GuessesElement = guessesElement;
		}

		public GameHistoryTitleElement(IElement parent)
			: base(parent)
		{
			CreateChildren();
			SetBackgroundColor(TitleBarElement.GetDefaultBackgroundColor());
			this.MinHeight = (LinearMeasure)TitleBarElement.GetMinInternalHeight() + TitleBarElement.GetDefaultPadding().LinearHeight();
		}

		public override int? GetWidthForChild(TextElement child, int childIndex, float myInternalWidth)
		{
			float maxHeight = float.MaxValue;
			if (object.ReferenceEquals(child, this.FunctionElement))
			{
				return null;
			}
			else
			{
				// Adding 1 before truncation keeps the width at or above the measured width, for
				// example 37.4 gives 38.
				child.Measure(new SizeF(myInternalWidth, maxHeight));
				return (int)(child.Measured.Width + 1);
			}
		}
	}
}

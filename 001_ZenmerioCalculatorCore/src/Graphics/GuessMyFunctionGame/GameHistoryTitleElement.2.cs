using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions;
using System.Drawing;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;


namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
    /// <summary>
    /// Column header row for the game history, with fixed-width "guessed?" and "guesses" columns.
    /// The "function" column takes the remaining width.
    /// </summary>
    public class GameHistoryTitleElement
        :
        FixedWidthRowElement<TextElement>
    {
        public GameHistoryTitleElement()
        {
            this.CreateChildren();
            this.BackgroundColor = TitleBarElement.GetDefaultBackgroundColor();
            // Matches the title bar's minimum height, including its padding.
            this.MinHeight = TitleBarElement.GetMinInternalHeight() + TitleBarElement.GetDefaultPadding().LinearHeight();
        }

        public TextElement FunctionElement { get; set; }
        public TextElement GuessedElement { get; set; }
        public TextElement GuessesElement { get; set; }
        public void CreateChildren()
        {
            var commonFont = PCLFonts.GameHistoryTitleFont;
            var commonColor = Color.White;
            var functionElement = new TextElement(
                "function",
                commonFont, 
                commonColor
                );

            var guessedElement = new TextElement(
                "guessed?",
                commonFont,
                commonColor
                );

            var guessesElement = new TextElement(
                "guesses",
                commonFont,
                commonColor
                );

            var p = ThicknessF.ProportionalThicknessCM(0.1f, 0, 0.1f, 0);

            guessedElement.Padding = p;
            guessesElement.Padding = p;

            // The function column gets a larger left padding than the other two columns.
            functionElement.Padding = ThicknessF.ProportionalThicknessCM(0.2f, 0, 0.1f, 0);

            this.Add(functionElement);
            this.Add(guessedElement);
            this.Add(guessesElement);

            this.FunctionElement = functionElement;
            this.GuessedElement = guessedElement;
            this.GuessesElement = guessesElement;



        }

        /// <summary>
        /// Returning null leaves that child's width unfixed, so the row gives it the remaining
        /// space.
        /// </summary>
        public override int? GetWidthForChild(
            TextElement child, 
            int childIndex, 
            float myInternalWidth
            )
        {
            //return null for the element whose width we don't want to fix.
            if(
                child == this.FunctionElement
                )
            {
                return null;
            }

            // Measured with unbounded height so that only the width limits the text.
            var h = float.MaxValue;

            child.Measure(
                new SizeF(
                    width: myInternalWidth,
                    height: h
                    )
                );

            var childSize = child.Measured;

            // Truncated to an int after adding 1, so a fractional width such as 40.3 becomes 41
            // rather than 40, and the text is not clipped.
            var retval = (int)(childSize.Width + 1);
            return retval;
        }
    }

}

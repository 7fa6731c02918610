/*
 * Sets up the game history title bar by creating its text children and taking its background
 * colour and minimum height from TitleBarElement defaults.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions;
using System.Drawing;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;


namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
    internal partial class GameHistoryTitleElement
    {
        public GameHistoryTitleElement()
        {
            this.CreateChildren();
            this.SetBackgroundColor(TitleBarElement.GetDefaultBackgroundColor());
            // Minimum height is the title bar's minimum inner height plus the padding's
            // LinearHeight; for example, 30 plus a LinearHeight of 16 gives 46.
            this.MinHeight = TitleBarElement.GetMinInternalHeight() + TitleBarElement.GetDefaultPadding().LinearHeight();
        }

        public TextElement FunctionElement { get; set; }
        public TextElement GuessedElement { get; set; }
        public TextElement GuessesElement { get; set; }
    }

}

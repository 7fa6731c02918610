/*
 * Styles matrix entries. Text items are centred and everything else is left-aligned, all entries
 * sit on the baseline in the text grid font, and the ghosted placeholder is white. Both
 * constructors only pass through to the base, the second with explicit text and background
 * colours.
 */
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
    class MatrixStyleSheet : ExpressionStyleSheet
    {
        public MatrixStyleSheet()
        {
        }

        public MatrixStyleSheet(Color textColor, Color backgroundColor) : base(textColor, backgroundColor)
        {
        }

        public override Color GetGhostedTextColor(AbstractExpressionUIState target)
        {
            return Color.White;
        }

        public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(AbstractExpressionUIState target)
        {
            // A null target, or one that is not text, is left-aligned.
            if (target != null && target.IsText())
            {
                return HorizontalAlignmentEnum.Center;
            }
            else
            {
                return HorizontalAlignmentEnum.Left;
            }
        }

        public override VerticalAlignmentEnum? GetVerticalAlignmentQ(AbstractExpressionUIState target)
        {
            // Baseline alignment is used for every target.
            return VerticalAlignmentEnum.Baseline;
        }

        public override PCLFont GetFontQ(AbstractExpressionUIState target)
        {
            return PCLFonts.TextGridFont;
        }

        /// <summary>
        /// Every empty slot shows a ghosted "0".
        /// </summary>
        public override string GetGhostedText(IStylable target, IStylable provider) => "0";
    }
}

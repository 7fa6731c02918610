/*
 * Gives equation elements one fixed look whatever state is passed in: left-aligned, vertically
 * centred, white text in the equation element content font. Any other style query is left to the
 * ExpressionStyleSheet base.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Graphics.Expressions;


namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// No override reads its target argument.
    /// </summary>
    class EquationStyleSheet : ExpressionStyleSheet
    {
        public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(AbstractExpressionUIState target)
        {
            return HorizontalAlignmentEnum.Left;
        }

        public override VerticalAlignmentEnum? GetVerticalAlignmentQ(AbstractExpressionUIState target)
        {
            return VerticalAlignmentEnum.Center;
        }

        public override Color? GetTextColorQ(AbstractExpressionUIState target)
        {
            return Color.White;
        }

        public override PCLFont GetFontQ(AbstractExpressionUIState target)
        {
            return PCLFonts.EquationElementContentFont;
        }
    }
}

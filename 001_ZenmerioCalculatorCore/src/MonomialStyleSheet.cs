/*
 * Gives monomial fields one fixed style whatever target is passed: bottom and right alignment,
 * black text on a white background, the polynomial solver font, and "0" as the ghosted
 * placeholder. Any other style query is left to the ExpressionStyleSheet base.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System.Drawing;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics;


namespace Zenmerio.Calculator.Core
{
    class MonomialStyleSheet : ExpressionStyleSheet
    {
        public override VerticalAlignmentEnum? GetVerticalAlignmentQ(AbstractExpressionUIState target)
        {
            return VerticalAlignmentEnum.Bottom;
        }

        public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(AbstractExpressionUIState target)
        {
            return HorizontalAlignmentEnum.Right;
        }

        public override Color? GetTextColorQ(AbstractExpressionUIState target)
        {
            return Color.Black;
        }

        /// <summary>
        /// The parameter is not read, so the background is white for every target.
        /// </summary>
        public override Color? GetBackgroundColorQ(AbstractExpressionUIState taget)
        {
            return Color.White;
        }

        public override PCLFont GetFontQ(AbstractExpressionUIState target)
        {
            return PCLFonts.PolynomialSolverFont;
        }

        /// <summary>
        /// Empty text fields show a ghosted "0".
        /// </summary>
        public override string GetGhostedText(IStylable target, IStylable provider)
        {
            return "0";
        }
    }
}

/*
 * Centres table cell content horizontally and draws it black on white for every target. Font and
 * vertical alignment are left to the base sheet.
 */
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core
{
    class TableStyleSheet : ExpressionStyleSheet
    {
        public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(AbstractExpressionUIState target)
        {
            return HorizontalAlignmentEnum.Center;
        }

        public override Color? GetTextColorQ(AbstractExpressionUIState target)
        {
            return Color.Black;
        }

        public override Color? GetBackgroundColorQ(AbstractExpressionUIState taget)
        {
            return Color.White;
        }
    }
}

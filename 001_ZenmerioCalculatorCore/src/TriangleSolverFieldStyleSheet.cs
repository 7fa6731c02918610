/*
 * Styles triangle solver fields. The base sheet fixes left and top alignment and the field content
 * font. Its two subclasses differ only in text colour, which they take from TriangleSolverElement
 * for computed or entered values. A field's look therefore depends on which of the three sheets
 * styles it.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.TriangleSolver;
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core
{
    public class TriangleSolverFieldStyleSheet : ExpressionStyleSheet
    {
        public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(AbstractExpressionUIState target)
        {
            return HorizontalAlignmentEnum.Left;
        }

        public override VerticalAlignmentEnum? GetVerticalAlignmentQ(AbstractExpressionUIState target)
        {
            return VerticalAlignmentEnum.Top;
        }

        public override PCLFont GetFontQ(AbstractExpressionUIState target)
        {
            return PCLFonts.TriangleSolverFieldContentFont;
        }
    }

    public class ComputedTriangleSolverFieldStyleSheet : TriangleSolverFieldStyleSheet
    {
        /// <summary>
        /// The colour is read from TriangleSolverElement on each call, not stored in the sheet.
        /// </summary>
        public override Color? GetTextColorQ(AbstractExpressionUIState target)
        {
            return TriangleSolverElement.ComputedValueColor;
        }
    }

    public class EnteredTriangleSolverFieldStyleSheet : TriangleSolverFieldStyleSheet
    {
        public override Color? GetTextColorQ(AbstractExpressionUIState target)
        {
            return TriangleSolverElement.EnteredValueColor;
        }
    }
}

/*
 * A style sheet for equation list items that gives fixed answers: centered vertically, the
 * list-item font, character wrapping, and the text color passed to the constructor.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using System.Drawing;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core
{
    class EquationListItemStyleSheet : EquationStyleSheet
    {
        public EquationListItemStyleSheet(System.Drawing.Color textColor)
        {
            TextColor = textColor;
        }

        public Color TextColor { get; set; }

        /// <summary>
        /// Every override returns a value, never null, whatever target is passed.
        /// </summary>
        public override VerticalAlignmentEnum? GetVerticalAlignmentQ(AbstractExpressionUIState target)
        {
            return Common.VerticalAlignmentEnum.Center;
        }

        public override PCLFont GetFontQ(AbstractExpressionUIState target)
        {
            return PCLFonts.EquationListItemFont;
        }

        /// <summary>
        /// TextColor can be changed after construction and is read on every call.
        /// </summary>
        public override Color? GetTextColorQ(AbstractExpressionUIState target)
        {
            return TextColor;
        }

        public override LineBreakMode? GetLineBreakModeQ(AbstractExpressionUIState target)
        {
            return LineBreakMode.CharacterWrap;
        }
    }
}

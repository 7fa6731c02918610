/*
 * Adapts the expression-and-keyboard view for editing an equation. It builds a labeled display
 * whose prefix and suffix text come from the current equation and centers that display vertically
 * in the space above the keyboard. It also labels the equals key "save". CreateDisplay goes
 * through CreateLabeledDisplay and stores the result in Display, which the base class's layout
 * methods then read.
 */
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System.Drawing;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{
    partial class EquationElement
    {
        public EquationElement(EquationContext context) : base(context)
        {
        }

        protected override AbstractExpressionElementFactory GetExpressionElementFactory() =>
            new TextExpressionElementFactory();

        public LabeledExpressionElement CreateLabeledDisplay(TextExpressionUIState state, ICurrentExpressionContext context)
        {
            var styleSheet = StyleSheets.Equation;
            // The equation style is applied to the state before the element is created, so the new
            // element is built already styled.
            styleSheet.Apply(state);

            var ret = new LabeledExpressionElement(
                state: state,
                context: context,
                wantsAnimation: true
                );

            var content = ret.ContentElement;
            content.ExpressionElement.BackgroundColor = Color.Black;

            var prefix = content.PrefixElement;
            var eq = EquationContext.Equation;
            // The prefix and suffix are set once, when the display is created, from whichever
            // equation the context holds at that moment.
            prefix.Text = eq.GetExpressionDisplayPrefix();

            var suffix = content.SuffixElement;
            suffix.Text = eq.GetExpressionDisplaySuffix();

            return ret;
        }

        public override IExpressionElement CreateDisplay(AbstractExpressionUIState state)
        {
            var context = this.EquationContext;
            // Because of the as-cast, a state that is not a TextExpressionUIState is passed on as
            // null.
            var ret = CreateLabeledDisplay(state as TextExpressionUIState, context);
            this.Display = ret;

            return ret;
        }

        protected override RectangleF DisplayFrame(SizeF assigned)
        {
            var rect = base.DisplayFrame(assigned);
            var kbdHeight = this.KeyboardHeight(assigned);
            var height = this.Arranged.Height;
            var topHeight = height - kbdHeight;
            var displayHeight = rect.Height;
            // Centers the display in the area above the keyboard. With an Arranged height of 600,
            // a 400 keyboard and a 100 display, y = (200 - 100) / 2 = 50.
            var yDelta = (topHeight - displayHeight) / 2;
            rect.Y = yDelta.RoundToFloat();
            return rect;
        }

        /// <summary>
        /// The equals and smiley states both read "save", and any other state falls through to
        /// "save" as well. The possible texts for this view are therefore "save" and ")".
        /// </summary>
        public override string EqualsRightParenKeyText(EqualsRightParenKeyState state)
        {
            switch (state)
            {
                case EqualsRightParenKeyState.Equals:
                case EqualsRightParenKeyState.Smiley:
                    return "save";
                case EqualsRightParenKeyState.RightParen:
                    return ")";
            }

            return "save";
        }
    }

}

/*
 * Binds an equation element to its context: its keyboard comes from the context's equation, and
 * its styling from the calculator's equation style sheet.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    partial class EquationElement : ExpressionWithKeyboardElement
    {
        public EquationElement(IElement parent, EquationContext context) : base(parent, context)
        { }
        public override KeyboardGroup WhichKeyboard { get { return EquationContext.Equation.Keyboard; } }

        /// <summary>
        /// Uses as, so a context of another type yields null here.
        /// </summary>
        public EquationContext EquationContext { get { return GetActionContext() as EquationContext; } }

        public override IStyleSheet GetStyleSheet()
        {
            return CalculatorStyleSheets.Equation;
        }
    }
}

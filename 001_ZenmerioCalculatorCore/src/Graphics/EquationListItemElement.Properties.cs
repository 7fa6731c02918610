/*
 * Builds a list row for one user equation and keeps its text color and display type. On the PRO
 * calculator it can also attach an on/off toggle bound directly to the equation.
 */
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Calculator.Core.Graphics.Expressions;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.GenericProperties;

namespace Zenmerio.Calculator.Core.Graphics
{
    partial class EquationListItemElement
    {
        public EquationListItemElement(UserEquation equation, Color textColor, bool couldHaveToggle)
            : base(null, null, equation)
        {
            Equation = equation;
            TextColor = textColor;
            // When couldHaveToggle is false, or the calculator is not PRO, ToggleButton stays
            // null, so readers must allow for a missing toggle.
            if (couldHaveToggle)
            {
                if (CalculatorAppEnvironment.IsProCalculator()) //Only PRO version has on/off toggles for equations in the list
                {
                    // The delegates read and write equation.IsOn on each access and keep no copy,
                    // so using the toggle changes the equation itself.
                    var IsOnObj = new GenericProperty<bool>(
                        get: () => equation.IsOn,
                        set: b => { equation.IsOn = b; });

                    ToggleButton = new GenericPropertyToggleElement(this, IsOnObj);
                }

            }

        }

        public UserEquation Equation { get; set; }
        public Color TextColor { get; set; }
        public IGenericPropertyToggleElement ToggleButton { get; set; }
        public UserExpressionDisplayType DisplayType { get; set; }
    }
}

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

namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// One row of the equation list, with an optional on/off toggle bound directly to the
    /// equation's IsOn.
    /// </summary>
    public class EquationListItemElement : Element
    {
        public EquationListItemElement(UserEquation equation, Color textColor, bool couldHaveToggle)
        {
            Equation = equation;
            TextColor = textColor;
            if (couldHaveToggle)
            {
                if (Settings.S.IsProVersion) //Only PRO version has on/off toggles for equations in the list
                {
                    // The property writes straight through to the equation, so flipping the toggle
                    // changes the equation itself.
                    var IsOnObj = new GenericProperty<bool>(
                        getter: () => equation.IsOn,
                        setter: b => { equation.IsOn = b; },
                        context: null);

                    ToggleElement = new GenericPropertyToggleElement(IsOnObj);
                }

            }

        }

        public UserEquation Equation { get; set; }
        public Color TextColor { get; set; }
        public ToggleElement ToggleElement { get; set; }

        // size of my arranged bounds
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var toggle = ToggleElement;
            if (toggle != null)
            {
                var toggleSize = toggle.Measured;
        
                // Toggle is right-aligned with a fixed 0.3 cm margin and centred vertically, e.g.
                // row 60 and toggle 30 gives y 15.
                var toggleRightMargin = ScreenAdditions.ScreenCM(Screen.MainScreen, 0.3f);
                var toggleYMiddle = ((internalSize.Height - toggleSize.Height) / 2).RoundToFloat();
        
                var toggleRectangle = new RectangleF(
                    x: internalSize.Width - toggleRightMargin - toggleSize.Width, 
                    y: toggleYMiddle, 
                    width: toggleSize.Width, 
                    height: toggleSize.Height);
                
                toggle.Arrange(toggleRectangle);
            }
        }

        public override bool GetCanDraw()
        {
            var ret = true;
            return ret;
        }

        public override void Draw(GraphicsContext g)
        {
            base.Draw(g);

            var expr = Equation;

            var string1 = expr.DisplayStringForList();
            var state = new TextExpressionUIState(string1, 0);
            var color = TextColor;
            var sheet = StyleSheets.EquationListItem(textColor: color);
            state.SetStyleSheet(sheet);
            var drawer = StatelessExpressionDrawers.Text;
            var height = Arranged.Height;
            var width = Arranged.Width;
            // Text starts 30 px in and loses 30 px on the right plus 1 cm more, leaving room for
            // the toggle.
            const float x = 30;
            var inset = ScreenAdditions.ScreenCM(Screen.MainScreen, 1f);
            var renderWidth = width - 2 * x - inset;
            var rect = new RectangleF(x, 0, renderWidth, height);
            drawer.Draw(g, rect, state);
        }
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var toggle = ToggleElement;
            if (toggle == null)
            {
                return new List<IElement>();
            }
            return new List<IElement>() { toggle };
        }
    }
}

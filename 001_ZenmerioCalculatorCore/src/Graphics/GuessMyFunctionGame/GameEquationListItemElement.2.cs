using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Graphics;


namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
    /// <summary>
    /// Equation row that also hosts the give-up / new-function button, anchored to its bottom-right
    /// corner.
    /// </summary>
    public class GameEquationListItemElement
        : EquationListItemElement
    {
        public GameEquationListItemElement(
                UserEquation equation,
                Color textColor,
                GameEquationListContext context
            )
            :
            base(
                equation,
                textColor,
                false
                )
        {
            this.Context = context;
            this.CreateButton(context);
         }

        public GameEquationListContext Context { get; set; }
        public void CreateButton(GameEquationListContext context)
        {
            var bitmapPath = TitleBarElement.GetButtonBitmapPath();

            var button = new NewFunctionButtonElement(
                context,
                bitmapPath
                );
            // The press action calls GiveUp on the context passed in here, whatever label the
            // button shows.
            button.PressAction = () =>
            {
                context.GiveUp();
            };
            this.Button = button;
            
 
        }
        public NewFunctionButtonElement Button
        {
            get;
            set;
        }
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var children = new List<IElement>()
            {
                this.Button
            };
            return children;
        }

        public static float GetLowerButtonMargin()
        {
            var retval = ScreenAdditions.ScreenCM(Screen.MainScreen, 0.12f);
            return retval;
        }


        /// <summary>
        /// Places the button inside the internal area, inset by the lower margin from the right and
        /// bottom edges. Position is rounded to whole units, while the size is the button's
        /// measured size.
        /// </summary>
        public RectangleF ButtonFrame(SizeF internalSize)
        {
            var internalWidth = internalSize.Width;
            var internalHeight = internalSize.Height;

            var button = this.Button;
            var buttonSize = button.Measured;
            var buttonWidth = buttonSize.Width;
            var buttonHeight = buttonSize.Height;
            var lowerButtonMargin = GetLowerButtonMargin();

            var buttonX = (internalWidth - buttonWidth - lowerButtonMargin).RoundToFloat();
            var buttonY = (internalHeight - buttonHeight - lowerButtonMargin).RoundToFloat();

            var retval = new RectangleF(
                buttonX,
                buttonY,
                buttonWidth,
                buttonHeight
                );
            

            return retval;
        }

        /// <summary>
        /// Vertical space reserved for the button: its minimum external height plus the lower
        /// margin. The row-height calculation in the list section model uses this value.
        /// </summary>
        public static float GetButtonCombinedHeightAndLowerMargin()
        {
            var lowerMargin = GetLowerButtonMargin();
            var buttonHeight = NewFunctionButtonElement.GetMinExternalHeight();
            var retval = buttonHeight + lowerMargin;
            return retval;

        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var buttonFrame = this.ButtonFrame(internalSize);
            this.Button.Arrange(buttonFrame);
        }
    }
}

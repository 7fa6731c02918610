/*
 * Shows an equation in a list item, with a button in the lower-right corner that gives up the
 * guessing game through the game context. The item's measured height is the base equation height
 * plus the button height and a bottom margin. GetTextHeight takes that strip back off, so the text
 * area stays above the button. The arrange step puts the button at the bottom-right, inset by the
 * same margin on both sides. Both height calculations read Button.Measured, so they only give real
 * values once the button has been measured.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.User;
using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
    internal partial class GameEquationListItemElement :
        EquationListItemElement
    {
        #region "Button"

        /// <summary>
        /// The press action captures the context argument and calls GiveUp on it only when the
        /// button is pressed, not when the button is created.
        /// </summary>
        public void CreateButton(GameEquationListContext context)
        {
            string buttonType = "TitleBar.TitleBarButton";
            var button = new NewFunctionButtonElement(this, context, buttonType);
            button.PressAction = () => context.GiveUp();
            Button = button;
        }

        #endregion

        #region "Initialization"

        public GameEquationListItemElement(IElement parent, IGetWindowModel window, UserEquation equation, Color textColor, GameEquationListContext context) : base(parent, window, equation, textColor, false, UserExpressionDisplayType.List)
        {
            // Context is assigned before the button is built, so anything that reads Context while
            // creating the button sees the game context.
            Context = context;
            CreateButton(context);
        }

        #endregion

        #region "Layout"

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var list = new List<IElement>() { Button };
            return list;
        }


        /// <summary>
        /// The margin is 0.12 cm, converted by the main screen. The same value pads the button's
        /// right and bottom edges and adds height in measuring.
        /// </summary>
        public static float GetLowerButtonMargin()
        {
            var lowerButtonMargin = Screen.MainScreen.ScreenCM(0.12f);
            return lowerButtonMargin;
        }

        /// <summary>
        /// Removes the button strip from the base text height. Example: a base height of 100, a
        /// button height of 30 and a margin of 5 leave 65 for text.
        /// </summary>
        public override float GetTextHeight()
        {
            float topmostItemHeightLessMargins = base.GetTextHeight();
            float buttonHeight = Button.Measured.Height;
            float lowerButtonMargin = GetLowerButtonMargin();
            float height = topmostItemHeightLessMargins - buttonHeight - lowerButtonMargin;
            return height;
        }

        /// <summary>
        /// Anchors the button to the bottom-right corner. Example: an internal size of 300x120, a
        /// 80x30 button and a margin of 10 give x = 300 - 80 - 10 = 210 and y = 120 - 30 - 10 = 80,
        /// both rounded.
        /// </summary>
        public RectangleF ButtonFrame(SizeF internalSize)
        {
            float myWidth = internalSize.Width;
            float myHeight = internalSize.Height;
            SizeF size = Button.Measured;
            float width = size.Width;
            float height = size.Height;
            float lowerButtonMargin = GetLowerButtonMargin();
            float x = (myWidth - width - lowerButtonMargin).RoundToFloat();
            float y = (myHeight - height - lowerButtonMargin).RoundToFloat();
            var frame = new RectangleF(x, y, width, height);
            return frame;
        }

        /// <summary>
        /// Static, so the reserved height can be known without an instance: the button's minimum
        /// external height plus the lower margin.
        /// </summary>
        public static float GetButtonCombinedHeightAndLowerMargin()
        {
            float lowerButtonMargin = GetLowerButtonMargin();
            float minBaseHeight = NewFunctionButtonElement.GetMinExternalHeight() + lowerButtonMargin;
            return minBaseHeight;
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var buttonFrame = ButtonFrame(internalSize);
            Button.Arrange(buttonFrame);
        }

        /// <summary>
        /// Adds the button strip below the base size and keeps the base width. This is the reverse
        /// of the subtraction in GetTextHeight.
        /// </summary>
        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            var baseSize = base.DoUnadjustedMeasureSelfAfterMeasuringChildren(available);
            float buttonHeight = Button.Measured.Height;
            float lowerButtonMargin = GetLowerButtonMargin();
            float height = baseSize.Height + buttonHeight + lowerButtonMargin;
            var size = new SizeF(baseSize.Width, height);
            return size;
        }

        #endregion

    }
}

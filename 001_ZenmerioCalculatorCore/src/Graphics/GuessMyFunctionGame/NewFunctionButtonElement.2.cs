using System;
using System.Linq;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
    /// <summary>
    /// Title-bar-styled button whose label follows the game context's button state, switching
    /// between the give-up and new-function texts.
    /// </summary>
    public class NewFunctionButtonElement
        :
        MeasuringButtonElement
    {
        public NewFunctionButtonElement(
            GameEquationListContext context,
            string bitmapPath,
            System.Action pressAction = null,
            string foregroundImagePath = null
            )
            :base(
                GetAttributedText(context.GetButtonState()),
                bitmapPath,
                pressAction,
                foregroundImagePath
                )
        {
            // Held weakly so the button does not keep the game context alive; once the context is
            // collected, GetContext returns null and GetState would then throw.
            this.ContextReference = new System.WeakReference<GameEquationListContext>(context);
            this.TextPadding = GetTextPadding();
        }

        public System.WeakReference<GameEquationListContext> ContextReference
        {
            get;
            set;
        }
        public GameEquationListContext GetContext()
        {
            var r = this.ContextReference;
            var context = r.TryGetTarget();
            return context;
        }

        public NewFunctionButtonState GetState()
        {
            var context = this.GetContext();

            var retval = context.GetButtonState();

            return retval;
            
        }

        private static System.Drawing.Color ButtonTextColor
        {
            get
            {
                return TitleBarElement.GetButtonTextColor();
            }
        }

        /// <summary>
        /// Uses the title bar's button font and text colour so this button matches the title bar
        /// buttons.
        /// </summary>
        private static Common.AttributedString GetAttributedText(NewFunctionButtonState state)
        {

            var text = state.GetText();

            var retval = new Common.AttributedString(
                text,
                PCLFonts.TitleBarButtonFont,
                ButtonTextColor
                );
            return retval;
        }

        public static float GetMinInternalHeight()
        {
            var minTitleBarHeight = TitleBarElement.GetMinInternalHeight();
            return minTitleBarHeight;
        }
        public static ThicknessF GetTextPadding()
        {
            var retval = ThicknessF.ProportionalThicknessCM(0.12f, 0, 0.12f, 0);
            return retval;
        }

        public static float GetMinExternalHeight()
        {
            var minInternalHeight = GetMinInternalHeight();
            var textPadding = GetTextPadding();
            var textPaddingLength = textPadding.LinearHeight();
            // External height is the title bar's minimum internal height plus the vertical text
            // padding, so this button is at least as tall as a title bar button.
            var minTitleBarHeight = minInternalHeight + (float)textPaddingLength;
            return minTitleBarHeight;
        }

        /// <summary>
        /// Measures both possible labels and takes the larger of each dimension, so the size stays
        /// fixed when the label switches between states. Height is never below the title bar's
        /// minimum.
        /// </summary>
        public override SizeL DoUnadjustedMeasure(SizeF available)
        {
            var giveUpMsg = GetAttributedText(NewFunctionButtonState.GiveUp);
            var newFunctionMsg = GetAttributedText(NewFunctionButtonState.NewFunction);
            var giveUpSize = TextSizingAdditions.BoundingRectangle(
                Settings.TS,
                giveUpMsg
                ).Size;
            var newFunctionSize = TextSizingAdditions.BoundingRectangle(
                Settings.TS, 
                newFunctionMsg
                ).Size;
            var maximalSize = giveUpSize.Union(newFunctionSize);
            var minTitlebarHeight = GetMinInternalHeight();
            var retval = new SizeL(
                maximalSize.Width,
                Math.Max(
                    maximalSize.Height,
                    minTitlebarHeight
                    )
                );
            return retval;

        }


        public void Update()
        {
            var buttonState = this.GetState();

            var attributedText = GetAttributedText(buttonState);
            this.AttributedText = attributedText;
        }


        /// <summary>
        /// Refreshes the label from the current state before every draw, so it tracks state changes
        /// without any notification.
        /// </summary>
        public override void Draw(GraphicsContext g)
        {
            this.Update();
            base.Draw(g);
        }
    }


}

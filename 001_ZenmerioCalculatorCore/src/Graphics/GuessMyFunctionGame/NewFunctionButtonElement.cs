/*
 * Title-bar button for the function-guessing game whose label follows the state reported by a
 * weakly held GameEquationListContext. Its measured size covers both the GiveUp and NewFunction
 * labels, so switching the text does not change its size. Each Draw first refreshes the label from
 * the current state, and the context is also read once during construction for the initial label.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Expressions.User;
using System;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
    internal partial class NewFunctionButtonElement : ButtonElement
    {
        public GameEquationListContext GetContext()
        {
            return this.ContextReference.TryGetTarget();
        }
        public NewFunctionButtonState GetState()
        {
            return  this.GetContext().GetButtonState();
        }

        private static Color ButtonTextColor
        {
            get
            {
                return TitleBarElement.GetButtonTextColor();
            }
        }
        /// <summary>
        /// Label text comes from the state, drawn in the title-bar button font and text colour.
        /// </summary>
        private static AttributedString GetAttributedText(NewFunctionButtonState state)
        {
            string text = state.GetText();
            return new AttributedString(text, CommonFonts.TitleBarButtonFont(), ButtonTextColor, null);
        }
        public static float GetMinInternalHeight()
        {
            return TitleBarElement.GetMinInternalHeight();
        }
        public static ThicknessF GetTextPaddingStatic()
        {
            return ThicknessF.ProportionalThicknessCM(0.12f, 0f, 0.12f, 0f);
        }
        public override ThicknessF GetTextPadding()
        {
            return GetTextPaddingStatic();
        }
        /// <summary>
        /// Minimum internal height plus the vertical text padding.
        /// </summary>
        public static float GetMinExternalHeight()
        {
            ThicknessF pad = GetTextPaddingStatic();
            return GetMinInternalHeight() + (float)pad.LinearHeight();
        }

        /// <summary>
        /// The context is read once in the base initializer to build the initial label, and is then
        /// stored only weakly.
        /// </summary>
        public NewFunctionButtonElement(IElement parent, GameEquationListContext context, string bitmapPath, Action pressAction = null, string foregroundImagePath = null) 
            : base(parent, ButtonModels.Create(GetAttributedText(context.GetButtonState()), bitmapPath, pressAction, foregroundImagePath), ButtonMeasureStrategies.TextOrImage)
        {
            this.ContextReference = new WeakReference<GameEquationListContext>(context);
            this._TextPadding = GetTextPaddingStatic();

        }

        /// <summary>
        /// Measures both possible labels and takes their union, so the size does not depend on the
        /// current state. The height is never below the minimum internal height.
        /// </summary>
        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {
            var attribText = GetAttributedText(NewFunctionButtonState.GiveUp);
            var attribText2 = GetAttributedText(NewFunctionButtonState.NewFunction);
            var text1Measured = WJOperatingSystem.TS.BoundingRectangle(attribText).Size;
            var text2Measured = WJOperatingSystem.TS.BoundingRectangle(attribText2).Size;
            var union = text1Measured.Union(text2Measured);
            float minHeight = GetMinInternalHeight();
            return new SizeF(union.Width, Math.Max(union.Height, minHeight));

        }

        protected override float BackgroundImageInset()
        {
            return 0;
        }

        /// <summary>
        /// Replaces the label with the text for the context's current state.
        /// </summary>
        public void Update()
        {
            var text = GetAttributedText(this.GetState());
            this.AttributedText = text;
        }

        /// <summary>
        /// Because Draw refreshes the label each time, a state change in the context appears on the
        /// next redraw without an explicit Update call.
        /// </summary>
        public override void Draw(GraphicsContext g)
        {
            this.Update();
            base.Draw(g);
        }
    }
}

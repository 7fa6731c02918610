/*
 * Provides the matrix-entry screen: an expression display above the matrix keyboard, with the
 * matrix style sheet and row element factory. A matrix edit mode decides which keyboard buttons
 * are shown, and the equals key is relabelled "save".
 */
using System;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Matrix
{
    public class MatrixEditElement : ExpressionWithKeyboardElement
    {
        public MatrixEditElement(ICurrentExpressionContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Does nothing unless the keyboard is a KeyboardElement; otherwise the mode updates each
        /// button in turn.
        /// </summary>
        public void UpdateButtonVisibility(MatrixEditMode mode)
        {
			var keyboard = Keyboard;
            var keyboardAsKBE = keyboard as KeyboardElement;
            if (keyboardAsKBE != null)
            {
                var buttons = keyboardAsKBE.Buttons;
                foreach (var button in buttons)
                {
                    mode.UpdateButton(button);
                }
            }
        }

		/// <summary>
		/// Button visibility is always updated, but the whole tree is redrawn only when invalidate
		/// is true.
		/// </summary>
		public void SetMode(MatrixEditMode mode, bool invalidate)
		{
			UpdateButtonVisibility(mode);
			if (invalidate)
				this.InvalidateAllTree();
		}
        public override ExpressionStyleSheet GetStyleSheet()
        {
            return StyleSheets.Matrix;
        }



        protected override AbstractExpressionElementFactory GetExpressionElementFactory()
        {
            return new RowExpressionElementFactory();
        }


        /// <summary>
        /// The display gets whatever height the keyboard leaves, but never less than 30% of the
        /// assigned height (cut to a whole number). With 600 assigned and a 500-high keyboard, 100
        /// remain but 180 is used; with a 300-high keyboard, 300 remain and that is used.
        /// </summary>
        protected override float DisplayHeight(SizeF assigned)
        {
			var keyboardHeight = Keyboard.Measured.Height;
			var heightRemaining = assigned.Height - keyboardHeight;
			var correctedThird = (int)(assigned.Height * 0.3f);
			var displayHeight = Math.Max(correctedThird, heightRemaining);
			return displayHeight;
        }

        public override KeyboardGroup WhichKeyboard { get { return KeyboardGroup.MatrixEntry; } }

        public override ScrollDirection ExpressionScrollDirection
        {
            get { return ScrollDirection.Both; }
        }



        /// <summary>
        /// Only the RightParen state shows ")"; Equals, Smiley and any other state show "save".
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
                default:
                    return "save";
            }
        }

        
    }
}

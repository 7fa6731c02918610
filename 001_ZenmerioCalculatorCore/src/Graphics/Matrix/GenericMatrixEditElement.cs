/*
 * Builds an editing screen that stacks a scrolling expression element holding a matrix grid above
 * an on-screen keyboard. The height split works like this: the matrix is owed a minimum share of
 * the height (MatrixHeightProportion), and the keyboard gets the smaller of the height that is
 * left and the most the keyboard wants for the width. The matrix then takes whatever remains.
 * Measuring and arranging both call the same sizing helpers, so the two passes agree. A
 * MatrixEditMode changes the screen by updating every keyboard button. Subclasses change the
 * proportion, the style sheet and the keyboard group.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using static Zenmerio.Calculator.Core.Keyboard.KeyboardGroups;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics.Matrix
{

    internal partial class GenericMatrixEditElement :
        ElementWithOrientationDependentKeyboard
    {
        #region "Initialization"

        public ExpressionElement<DummyTreeOwningExpressionContentElement> Matrix { get; set; }

        /// <summary>
        /// Virtual and called from the constructor, so a subclass override runs before the subclass
        /// constructor body has set its own fields.
        /// </summary>
        public virtual void CreateDisplay(IExpressionUIState wrappedGrid)
        {
            IStyleSheet ss = GetStyleSheet();
            if ( ss.ReturningNullCheck() )
            {
                // When the check on the sheet passes, the sheet is set on the grid state before
                // the scrolling element wraps it. The element scrolls both ways and allows copy
                // and paste touches only.
                wrappedGrid.SetStyleSheet(ss);
            }
            else
            {
                ss = GetStyleSheet();
            }
            ExpressionElement<DummyTreeOwningExpressionContentElement> matrixElement = ExpressionElementFactories.ScrollingExpressionElement(this, wrappedGrid, null, ScrollDirection.Both, ExpressionTouchHandlings.CopyPasteOnly);
            Matrix = matrixElement;
        }

        public GenericMatrixEditElement(IElement parent, ICurrentExpressionContext context, IExpressionUIState state) : base(parent, context)
        {
            CreateDisplay(state);
        }

        #endregion

        #region "Per-mode Changes"

        /// <summary>
        /// Does nothing when the keyboard has no element yet. Otherwise the mode decides, button by
        /// button, how each key is shown.
        /// </summary>
        public void UpdateButtonVisibility(MatrixEditMode mode)
        {
            KeyboardElement keys = Keyboard.GetKeyboardElement();
            if ( keys.IsNonNull() )
            {
                foreach ( ButtonElement button in keys.Buttons )
                {
                    mode.UpdateButton(button);
                }
            }
        }

        /// <summary>
        /// Button updates always happen. A redraw of the whole tree happens only when the caller
        /// asks for it.
        /// </summary>
        public void SetMode(MatrixEditMode mode, bool invalidate)
        {
            UpdateButtonVisibility(mode);
            if ( invalidate )
            {
                this.InvalidateAllTree();
            }
        }

        #endregion

        #region "Styles"

        public virtual IStyleSheet GetStyleSheet()
        {
            return this.GetMatrixSSViaWM();
        }

        #endregion

        #region "Layout"

        #region "Sizing"

        /// <summary>
        /// The share of the height reserved as the matrix minimum. A subclass overrides it to give
        /// the matrix more room.
        /// </summary>
        public virtual float MatrixHeightProportion()
        {
            return 0.35f;
        }

        public float KeyboardHeightProportion()
        {
            return 1.0f - MatrixHeightProportion();
        }

        /// <summary>
        /// Rounds down, so the minimum never goes above the exact share. Example: 801 x 0.35 =
        /// 280.35 becomes 280.
        /// </summary>
        public float GetMinMatrixHeight(SizeF internalAvailable)
        {
            float proportion = MatrixHeightProportion();
            float minHeight = internalAvailable.Height.MultiplyAndRoundDown(proportion);
            return minHeight;
        }

        /// <summary>
        /// The matrix gets all the height the keyboard does not take, so the two heights always add
        /// up to the available height.
        /// </summary>
        public float GetMatrixHeight(SizeF internalAvailable)
        {
            float keyboardHeight = GetKeyboardHeight(internalAvailable);
            float matrixHeight = internalAvailable.Height - keyboardHeight;
            return matrixHeight;
        }

        public SizeF GetMatrixSize(SizeF internalAvailable)
        {
            float matrixWidth = internalAvailable.Width;
            float matrixHeight = GetMatrixHeight(internalAvailable);
            var size = new SizeF(matrixWidth, matrixHeight);
            return size;
        }

        /// <summary>
        /// Example: for a height of 800 and a 0.35 share, the minimum matrix height is 280, so the
        /// keyboard may use up to 520. If the keyboard's own maximum for the width is 450, it gets
        /// 450 and the matrix gets 350. If its maximum is 600, it is capped at 520. The cast
        /// truncates to whole pixels.
        /// </summary>
        public float GetKeyboardHeight(SizeF internalAvailable)
        {
            float maxFromMin = internalAvailable.Height - GetMinMatrixHeight(internalAvailable);
            float maxFromKeys = Keyboard.MaxKeyboardHeightForWidth(internalAvailable.Width);
            float height = (int) System.Math.Min(maxFromMin, maxFromKeys);
            return height;
        }

        public SizeF GetKeyboardSize(SizeF internalAvailable)
        {
            float keyboardWidth = internalAvailable.Width;
            float keyboardHeight = GetKeyboardHeight(internalAvailable);
            var size = new SizeF(keyboardWidth, keyboardHeight);
            return size;
        }


        public override void MeasureChildren(SizeF internalAvailable)
        {
            // Both sizes are derived from the same available size, so measuring and arranging
            // produce the same split.
            SizeF keyboardSize = GetKeyboardSize(internalAvailable);
            SizeF matrixSize = GetMatrixSize(internalAvailable);

            Matrix.Measure(matrixSize);
            Keyboard.Measure(keyboardSize);
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            float matrixHeight = GetMatrixHeight(internalSize);
            float keyboardHeight = GetKeyboardHeight(internalSize);

            IEnumerable<IElement> stackChildren = GetDefaultChildren();
            // The heights are cast to whole pixels and given in the order DoGetDefaultChildren
            // yields the children, matrix first and then keyboard. Changing that order would swap
            // which child gets which height.
            this.ArrangeChildrenInColumnPixels(stackChildren, (int) matrixHeight, (int) keyboardHeight);
        }

        #endregion

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            yield return Matrix;
            yield return Keyboard;
        }

        #endregion

        #region "Per-keyboard Changes"

        public override KeyboardGroup WhichKeyboard => KeyboardGroups.MatrixEntry;

        #endregion

        #region "ScrollLock"

        public ScrollDirection ExpressionScrollDirection => ScrollDirection.Both;

        #endregion

        #region "Equals Right Paren Button"

        /// <summary>
        /// Every state other than RightParen shows "save".
        /// </summary>
        public string EqualsRightParenKeyText(EqualsRightParenKeyState state)
        {
            // Only the RightParen state shows ")". Every other value, including ones added later,
            // falls through to "save".
            switch ( state )
            {
                case EqualsRightParenKeyState.RightParen:
                    return ")";
                default:
                    return "save";
            }
        }

        #endregion

    }
}

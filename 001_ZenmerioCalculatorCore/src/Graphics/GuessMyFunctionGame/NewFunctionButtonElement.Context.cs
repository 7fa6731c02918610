/*
 * Constructs the new-function button for the game list, labelling it from the context's button
 * state and keeping only a weak link back to that context.
 */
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
    internal partial class NewFunctionButtonElement
    {
        /// <summary>
        /// The label text is computed once, from context.GetButtonState() at construction time, so
        /// context must not be null.
        /// </summary>
        public NewFunctionButtonElement(
            GameEquationListContext context,
            string bitmapPath,
            System.Action pressAction = null,
            string foregroundImagePath = null
            )
            :base(null, ButtonModels.Create(
                GetAttributedText(context.GetButtonState()),
                bitmapPath,
                pressAction,
                foregroundImagePath
                ), ButtonMeasureStrategies.TextOrImage)
        {
            // A WeakReference lets the context be collected while the button still exists, so
            // readers must handle TryGetTarget returning false.
            this.ContextReference = new System.WeakReference<GameEquationListContext>(context);
            this.SetTextPadding(GetTextPadding());
        }

        public System.WeakReference<GameEquationListContext> ContextReference
        {
            get;
            set;
        }
    }


}

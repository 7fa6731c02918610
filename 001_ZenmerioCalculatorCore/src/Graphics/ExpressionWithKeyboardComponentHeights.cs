/*
 * Splits a vertical area into three stacked bands, with other on top, then display, then keyboard,
 * and turns their heights into frames of a given width. ComputeAllHeights must run first; until
 * then every height is zero and every frame is empty.
 */
using Zenmerio.Common;
using System;
using Zenmerio.Common.Debugging;
using System.Drawing;
using System.Linq;
using static Zenmerio.Calculator.Core.Graphics.ExpressionWithKeyboardElement;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class ExpressionWithKeyboardComponentHeights
    {
        public float KeyboardHeight { get; set; }

        public float DisplayHeight { get; set; }

        public float OtherHeight { get; set; }

        public float HypotheticalBarHeight { get; set; }

        public float ActualBarHeight { get; set; }

        public float TotalHeightExcludingBar { get; set; }

        public float OtherTop => 0;

        public float DisplayTop => OtherTop + OtherHeight;

        public float KeyboardTop => DisplayTop + DisplayHeight;

        public RectangleF OtherFrame(float width) => new RectangleF(0, OtherTop, width, OtherHeight);

        public RectangleF DisplayFrame(float width) => new RectangleF(0, DisplayTop, width, DisplayHeight);

        public RectangleF KeyboardFrame(float width) => new RectangleF(0, KeyboardTop, width, KeyboardHeight);


        /// <summary>
        /// Sizes the keyboard first, then gives what is left to the other two bands. Example: total
        /// 800, display measuring 100, margin 10, bottom bar 40. The getter receives 710, a width
        /// cap of 500 wins, so the keyboard takes 500 and 290 remain. With hasOther, DisplayHeight
        /// is 100 and OtherHeight 190; without it, DisplayHeight is 290 and OtherHeight 0.
        /// </summary>
        internal void ComputeAllHeights(float width, IGetKeyboardElement keyboard, IElement display, float hypotheticalBarHeight, float totalHeightExcludingBar, BarPositionType barHint, Func<float, float> keyboardMaxHeightGetter, bool hasOther, float keyboardBottomMargin)
        {
            float actualBarHeightPreview = barHint == BarPositionType.Bottom ? hypotheticalBarHeight : 0;
            var displayHeight = display.Measured.Height;
            var heightExcludingBarAndKeyboardBottomMargin = totalHeightExcludingBar - displayHeight - keyboardBottomMargin;
            var positionDelta = 0f;
            switch (barHint)
            {
                case BarPositionType.None:
                    break;
                case BarPositionType.Bottom:
                    // A bottom bar adds half its height to the space offered to the keyboard
                    // getter, and a top bar subtracts half.
                    positionDelta = +hypotheticalBarHeight / 2;
                    break;
                case BarPositionType.Top:
                    positionDelta = -hypotheticalBarHeight / 2;
                    break;
            }

            var pDeltaMaybe = keyboardMaxHeightGetter(heightExcludingBarAndKeyboardBottomMargin + positionDelta);
            var maxKeyboardHeightForWidth = keyboard.MaxKeyboardHeightForWidth(width);
            // Whichever is smaller, the getter's limit or the keyboard's own width-based maximum,
            // is used after rounding.
            var maxKeyboardHeight = FloatAdditions.RoundToFloat(Math.Min(pDeltaMaybe, maxKeyboardHeightForWidth));

            var keyboardHeight = maxKeyboardHeight;
            var heightExcludingBarAndKeyboardAndKeyboardBottomMargin = totalHeightExcludingBar - keyboardHeight - keyboardBottomMargin;
            var otherHeight = hasOther ? displayHeight : heightExcludingBarAndKeyboardAndKeyboardBottomMargin;
            var displayHeight2 = hasOther ? heightExcludingBarAndKeyboardAndKeyboardBottomMargin - otherHeight : 0;

            this.OtherHeight = displayHeight2;
            this.KeyboardHeight = keyboardHeight;
            TotalHeightExcludingBar = totalHeightExcludingBar;
            HypotheticalBarHeight = hypotheticalBarHeight;
            // Only a bottom bar counts as actual; a top bar or no bar stores 0.
            ActualBarHeight = actualBarHeightPreview;
            DisplayHeight = otherHeight;
        }
    }
}

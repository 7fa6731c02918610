/*
 * Extension methods that move bar positions between their on-screen and off-screen forms, classify
 * them, and turn them into coordinates. GetBarY gives the bar's top edge inside a container.
 * GetContentFrame combines IsTop and GetBarY to find the rectangle left for content beside the
 * bar. A bar moved off-screen frees all its space, while an on-screen bar takes a slice of the
 * container.
 */
namespace Zenmerio.Common.Graphics.Bars {
    using System.Drawing;

    using Graphics;

    public static class BarPositionTypeAdditions {
        /// <summary>
        /// Maps each off-screen position to the on-screen one on the same side; None, Top and
        /// Bottom are returned unchanged.
        /// </summary>
        public static BarPositionType ToOnScreen(this BarPositionType positionType) {
            switch (positionType) {
                case BarPositionType.AboveTop:
                    return BarPositionType.Top;
                case BarPositionType.BelowBottom:
                    return BarPositionType.Bottom;
                default:
                    return positionType;
            }
        }

        /// <summary>
        /// Inverse of ToOnScreen: Top becomes AboveTop and Bottom becomes BelowBottom; other values
        /// are returned as they are.
        /// </summary>
        public static BarPositionType ToOffScreen(this BarPositionType positionType) {
            switch (positionType) {
                case BarPositionType.Top:
                    return BarPositionType.AboveTop;
                case BarPositionType.Bottom:
                    return BarPositionType.BelowBottom;
                default:
                    return positionType;
            }
        }

        /// <summary>
        /// True for both top-side positions, visible or not; None counts as not top.
        /// </summary>
        public static bool IsTop(this BarPositionType positionType) {
            switch (positionType) {
                case BarPositionType.AboveTop:
                case BarPositionType.Top:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsOnScreen(this BarPositionType positionType) {
            switch (positionType) {
                case BarPositionType.Top:
                case BarPositionType.Bottom:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Example with barHeight 44 and containerHeight 600: AboveTop gives -44, Top 0, Bottom 556
        /// and BelowBottom 600.
        /// </summary>
        public static float GetBarY(this BarPositionType barPosition, float barHeight, float containerHeight) {
            float result;
            switch (barPosition) {
                case BarPositionType.AboveTop:
                    result = -barHeight;
                    break;
                case BarPositionType.Top:
                    result = 0;
                    break;
                case BarPositionType.Bottom:
                    result = containerHeight - barHeight;
                    break;
                case BarPositionType.BelowBottom:
                    result = containerHeight;
                    break;
                // None falls through to the same value as AboveTop.
                default:
                    result = -barHeight;
                    break;
            }
            return result;
        }

        public static RectangleF GetContentFrame(
            this BarPositionType positionType,
            SizeF parentAvailable,
            float barHeight) {
            RectangleF result;
            if (positionType == BarPositionType.None) {
                result = parentAvailable.ToRectangleF();
            } else {
                var isTop = positionType.IsTop();
                var barY = positionType.GetBarY(barHeight, parentAvailable.Height);
                // Content starts under the bar's bottom edge, so Top with a 44 bar in 600 gives y
                // 44 and height 556, while AboveTop gives y 0 and the full height.
                if (isTop) {
                    var contentY = barY + barHeight;
                    result = new(0, contentY, parentAvailable.Width, parentAvailable.Height - contentY);
                } else {
                    // Content ends where the bar begins, so Bottom gives height 556 and
                    // BelowBottom the full 600.
                    result = new(0, 0, parentAvailable.Width, barY);
                }
            }
            return result;
        }

    }
}

using System;
using System.Drawing;
using System.Globalization;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Whole-pixel rectangles, as the settings keep window frames. Ints have no NaN, so a rectangle
    /// with every field at int.MinValue marks a frame that is not set.
    /// </summary>
    public static class RectangleAdditions
    {
        public static Rectangle NaN { get; } = new Rectangle(int.MinValue, int.MinValue, int.MinValue, int.MinValue);

        public static bool IsNaN(this Rectangle rect)
        {
            return rect == NaN;
        }

        /// <summary>
        /// The same text as RectangleFAdditions.ToShortString, e.g. "{10,20 300x400}".
        /// </summary>
        public static string ToShortString(this Rectangle rect)
        {
            return string.Format(CultureInfo.InvariantCulture, "{{{0},{1} {2}x{3}}}", rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Reads what ToShortString writes; null or any other text gives NaN.
        /// </summary>
        public static Rectangle FromShortString(string str)
        {
            var result = NaN;
            var parts = str?.Trim().TrimStart('{').TrimEnd('}').Split(new[] { ',', ' ', 'x' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts != null && parts.Length == 4
                && int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out int x)
                && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int y)
                && int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int width)
                && int.TryParse(parts[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out int height))
            {
                result = new Rectangle(x, y, width, height);
            }
            return result;
        }

        /// <summary>
        /// Rounded to whole pixels; a rectangle with a NaN or infinite field gives NaN.
        /// </summary>
        public static Rectangle IntegralRect(this RectangleF rect)
        {
            return rect.IsFinite() ? Rectangle.Round(rect) : NaN;
        }
    }
}

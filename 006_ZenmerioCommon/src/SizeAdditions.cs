/*
 * Extension helpers for System.Drawing.Size that compare its sides, convert it to float types,
 * swap width and height, and mark an absent value with a sentinel size.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common
{
    public static class SizeAdditions
    {
        public static int MinSide(this Size size)
        {
            var width = size.Width;
            var height = size.Height;
            return Math.Min(width, height);
        }

        public static Size NaN()
        {
            // Both sides are int.MinValue, so IsNaN is the way to test for this sentinel.
            return new Size(int.MinValue, int.MinValue);
        }

        public static bool IsNaN(this Size size)
        {
            // A size counts as NaN when either side is int.MinValue, not only when both are.
            return size.Width == int.MinValue || size.Height == int.MinValue;
        }

        public static int MaxSide(this Size size)
        {
            var width = size.Width;
            var height = size.Height;
            return Math.Max(width, height);
        }

        public static SizeF ToSizeF(this Size size)
        {
            return new SizeF(size.Width, size.Height);
        }

        public static RectangleF ToRectangleF(this Size size)
        {
            return size.ToSizeF().ToRectangleF();
        }

        public static Size TransposeSize(this Size size)
        {
            return new Size (size.Height, size.Width);
        }
    }

}

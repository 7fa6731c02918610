/*
 * Measures attributed strings through WJOperatingSystem.TS and uses those measurements to place a
 * cursor, shrink fonts and locate baselines. The cursor lookup and the font searches recurse on
 * the string or narrow an interval, re-measuring at each step. The font searches change the
 * string's drawing font size while they probe. ReduceFontSizeToFit deliberately leaves the fitted
 * size in place. MultilineFontSizeThatFits restores the original size before returning its answer.
 */
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System;
using System.Linq;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
public static class AttributedStringAdditions
{
    /// <summary>
    /// Returns a fractional character index for the horizontal offset x. It is clamped to 0 before
    /// the text and to Length past its measured width. A one-character string gives the proportion
    /// x / width.
    /// </summary>
    public static float SingleLineCursorIndexForX(this AttributedString aString, float x)
    {
        var maxWidth = WJOperatingSystem.TS.BoundingWidth(aString);
        var text = aString.Text;
        var length = text.Length;
        float result;

        if (x < 0)
        {
            result = 0;
        }
        else if (length == 0)
        {
            result = 0; // doesn't matter
        }
        else if (x > maxWidth)
        {
            result = length;
        }
        else if (length == 1)
        {
            result = x / maxWidth;
        }
        else
        {
            // The first guess assumes evenly wide characters. For example, 10 characters, width
            // 100 and x 37 give a guess of 4. The guess is clamped to 1..length-1 so both the
            // prefix and the suffix are non-empty, and each recursion works on a strictly shorter
            // string.
            var guessIndex = (x * length / maxWidth).RoundToInt();
            if (guessIndex == 0)
            {
                guessIndex = 1;
            }
            else
            {
                if (guessIndex == length)
                {
                    guessIndex = length - 1;
                }
            }

            var prefixString = new AttributedString(aString);
            prefixString.Text = text.Substring(0, guessIndex);
            var prefixWidth = WJOperatingSystem.TS.RawBoundingRectangle(prefixString, false).Width;
            var tooLow = prefixWidth > x;

            // If the prefix already reaches past x, the answer lies inside it. Otherwise the
            // search continues in the suffix with the prefix's width removed from x, and the
            // prefix length is added back.
            if (tooLow)
            {
                result = prefixString.SingleLineCursorIndexForX(x);
            }
            else
            {
                var suffixString = new AttributedString(aString);
                suffixString.Text = text.Substring(guessIndex);

                var xremainder = x - prefixWidth;

                var prefixLength = prefixString.Text.Length;
                result = prefixLength + suffixString.SingleLineCursorIndexForX(xremainder);
            }
        }

        return result;
    }

    /// <summary>
    /// Scales the point size down by the larger of the width and height overflow ratios. For
    /// example, a 200x50 bound in a 100x50 space gives ratio 2, and 24pt becomes 12pt. It
    /// re-measures up to maxDepth times, because text does not scale exactly.
    /// </summary>
    private static void ReduceFontSizeToFit(this AttributedString aString, System.Drawing.SizeF available, int maxDepth)
    {
        var ts = WJOperatingSystem.TS;
        var text = aString.Text;
        
        var brSize = ts.BoundingRectangle(aString, true).Size.ToSize();
        var done = brSize.Width <= available.Width && brSize.Height <= available.Height;
        
        if (!done)
        {
            var widthRatio = ((float)brSize.Width) / available.Width;
            var heightRatio = ((float)brSize.Height) / available.Height;
            var ratio = Math.Max(widthRatio, heightRatio);


            var pointSize = aString.GetFont(true).GetPointSize();
            // The point size is truncated to an int before the division.
            var newPointSize = ((int)pointSize) / ratio;
            aString.SetDrawingFontSize(newPointSize);

            if (maxDepth > 1)
            {
                aString.ReduceFontSizeToFit(available, maxDepth - 1);
            }
        }
    }

    /// <summary>
    /// Binary search for a font size whose wrapped height fits. goodFontSize is taken to fit and
    /// badFontSize not to. It stops when they are adjacent or the depth runs out, and returns the
    /// good size. The string is left at the last size tested.
    /// </summary>
    private static int MultilineFontSizeThatFits(this AttributedString aString, System.Drawing.SizeF available, int maxDepth, int badFontSize, int goodFontSize, int testFontSize)
    {
        if (goodFontSize + 1 >= badFontSize)
        {
            // break condition
            return goodFontSize;
        }
        else if (maxDepth == 0)
        {
            return goodFontSize;
        }
        else
        {
            var ts = WJOperatingSystem.TS;
            aString.SetDrawingFontSize(testFontSize);

            var r = ts.BoundingRectangle(aString, true, available.Width);
            var s = r.Size;
            int fontSize;
            if (s.Height > available.Height)
            {
                // A failed test size becomes the new bad bound, and the next test is halfway back
                // toward good.
                var newTestFontSize = (goodFontSize + testFontSize) / 2;
                // subtract from the testFontSize
                fontSize = aString.MultilineFontSizeThatFits(available, maxDepth - 1, testFontSize, goodFontSize, newTestFontSize);
            }
            else
            {
                // A passing test size becomes the new good bound, and the next test is halfway up
                // toward bad. For example, good 10 and bad 40 with test 25 passing gives the next
                // test at 32.
                var newTestFontSize = (badFontSize + testFontSize) / 2;
                // add to the testFontSize
                fontSize = aString.MultilineFontSizeThatFits(available, maxDepth - 1, badFontSize, testFontSize, newTestFontSize);
            }

            return fontSize;
        }
    }

    /// <summary>
    /// Same bisection as the wrapped search, but it measures the text on one unwrapped line and
    /// compares only its width.
    /// </summary>
    public static int SinglelineFontSizeThatFits(this AttributedString aString, System.Drawing.SizeF available, int maxDepth, int badFontSize, int goodFontSize, int testFontSize)
    {
        if (goodFontSize + 1 >= badFontSize)
        {
            // break condition
            return goodFontSize;
        }
        else if (maxDepth == 0)
        {
            return goodFontSize;
        }
        else
        {
            var ts = WJOperatingSystem.TS;
            aString.SetDrawingFontSize(testFontSize);

            var r = ts.BoundingRectangle(aString, true);
            var s = r.Size;
            int fontSize;
            if (s.Width > available.Width)
            {
                var newTestFontSize = (goodFontSize + testFontSize) / 2;
                // subtract from the testFontSize
                fontSize = aString.SinglelineFontSizeThatFits(available, maxDepth - 1, testFontSize, goodFontSize, newTestFontSize);
            }
            else
            {
                var newTestFontSize = (badFontSize + testFontSize) / 2;
                // add to the testFontSize
                fontSize = aString.SinglelineFontSizeThatFits(available, maxDepth - 1, badFontSize, testFontSize, newTestFontSize);
            }

            return fontSize;
        }
    }

    /// <summary>
    /// Chooses which search runs. When singleLineShrinkRatio &gt;= 1, the wrapped-height search
    /// runs directly. Otherwise the text is measured unwrapped at original × ratio (for example,
    /// 24pt × 0.75 = 18pt). If that fits the width, the width-only search runs with 18 as its known
    /// good bound, so the result is never below it. If it does not fit, the wrapped search runs.
    /// </summary>
    private static int MultilineFontSizeThatFits(this AttributedString aString, System.Drawing.SizeF available, int maxDepth, int badFontSize, int goodFontSize, int testFontSize, float singleLineShrinkRatio)
    {
        bool useSingleLine = false;
        var originalFontSize = aString.GetFont(true).GetPointSize();
        var singleLineFontSize = (originalFontSize * singleLineShrinkRatio).RoundToInt();
        if (singleLineShrinkRatio >= 1)
        {
            useSingleLine = true;
        }
        else
        {
            var ts = WJOperatingSystem.TS;
            var text = aString.Text;
            aString.SetDrawingFontSize(singleLineFontSize);

            var width = ts.BoundingRectangle(aString, true).Width;

            if (width <= available.Width)
            {
                useSingleLine = false;
            }
            else
            {
                useSingleLine = true;
            }

            // The probe's size is undone so the search that follows starts from the original font.
            aString.SetDrawingFontSize(originalFontSize);
        }

        int result;
        if (useSingleLine)
        {
            result = aString.MultilineFontSizeThatFits(available, maxDepth, badFontSize, goodFontSize, testFontSize);
        }
        else
        {
            // The search starts by testing badFontSize itself, which is the original size.
            result = aString.SinglelineFontSizeThatFits(available, maxDepth, badFontSize, singleLineFontSize, badFontSize);
        }
        return result;
    }

    /// <summary>
    /// Runs the search with depth 10. The initial bad and test sizes are both the current size, so
    /// text that already fits returns its own size after one measurement. If every test fails,
    /// minimumFontSize is returned without being measured. The current font size is restored
    /// afterwards.
    /// </summary>
    public static int MultilineFontSizeThatFits(this AttributedString aString, System.Drawing.SizeF available, int minimumFontSize, float singleLineShrinkRatio = 1.0f)
    {
        var fontSize = aString.GetFont(true).GetPointSize(); ;
        
        var intFontSize = (int)fontSize;
        var result = aString.MultilineFontSizeThatFits(available, 10, intFontSize, minimumFontSize, intFontSize, singleLineShrinkRatio);
        
        aString.SetDrawingFontSize(fontSize);
        return result;
    }


    public static void ReduceFontSizeToFit(this AttributedString aString, System.Drawing.SizeF available)
    {
        aString.ReduceFontSizeToFit(available, 10);
    }

    /// <summary>
    /// The vertical shift from the rectangle's alignment point to the text baseline, computed as
    /// the negated TextDY of the measured height, the font's ascent and the string's vertical
    /// alignment.
    /// </summary>
    public static float BaselineAdjustment(this AttributedString aString)
    {
        var rect = WJOperatingSystem.TS.RawBoundingRectangle(aString, true);
        var actualHeight = rect.Height;


        var ascender = WJOperatingSystem.TS.RawAscent(aString.GetFont(true));
        var alignment = aString.VerticalAlignment;

        var dy = GraphicsContextAdditions.TextDY(actualHeight, ascender, alignment);

        var result = -dy;
        return result;
    }

    /// <summary>
    /// The baseline is the rectangle top plus its height times the alignment multiplier, plus
    /// BaselineAdjustment. For example, Y 10, height 40 and multiplier 0.5 give 30 plus the
    /// adjustment.
    /// </summary>
    public static float BaselineInRect(this AttributedString aString, System.Drawing.RectangleF rect)
    {
        var alignment = aString.VerticalAlignment;
        var height = rect.Height;
        var m = alignment.Multiplier();

        var displacementY = height * m;

        var adjustment = aString.BaselineAdjustment();

        var rectTop = rect.Y;
        var result = rectTop + displacementY + adjustment;
        return result;
    }
}
}

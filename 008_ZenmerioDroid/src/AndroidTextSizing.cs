/*
 * Measures text and font metrics on Android for the shared TextSizing layer. Ascent and descent
 * come from a Paint sized to the font's point size. Bounding rectangles come from Paint
 * measurement for one line, or from a StaticLayout when a width limit forces wrapping. Results are
 * memoised in two dictionaries keyed by text and font CacheHash, the second also by maxWidth, and
 * ClearCache empties both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.Graphics;
using Android.Text;
using Zenmerio.Common;

namespace Zenmerio.Droid
{
    //EntryCount: 70
    internal class AndroidTextSizing : TextSizing
    {
        public override float RawAscent(CommonFont font)
        {
			using (var paint = new Paint())
			{
				paint.TextSize = font.GetPointSize();
				var value = paint.Ascent();
				// Android reports ascent as a negative offset above the baseline, so its absolute
				// value is returned. Only TextSize is set, so the metrics are for the default
				// typeface at that size.
				var returnMe = Math.Abs(value);
				return returnMe;
			}
        }

        /// <summary>
        /// Entries are only ever removed by ClearCache, so each distinct string and font adds an
        /// entry here.
        /// </summary>
        private Dictionary<Tuple<string, int>, RectangleF> _RBRSLCache = new Dictionary<Tuple<string, int>, RectangleF>();
        /// <summary>
        /// A NaN maxWidth still finds its entry, because Single.Equals treats NaN as equal to NaN.
        /// </summary>
        private Dictionary<Tuple<string, int,float>, RectangleF> _RBRMLCache = new Dictionary<Tuple<string, int,float>, RectangleF>();

        public AndroidTextSizing():base(true)
        {
            
        }

        public override void ClearCache()
        {
            _RBRMLCache.Clear();
            _RBRSLCache.Clear();
        }

        public override float RawDescent(CommonFont font)
        {
			using (var paint = new Paint())
			{
				paint.TextSize = font.GetPointSize();
				var value = paint.Descent();
				var returnMe = Math.Abs(value);
				return returnMe;
			}
        }

        public RectangleF RawBoundingRectangleSingleLine(IAttributedString s, bool useDrawingFont)
        {
            RectangleF returnMe;
            var isEmpty = s.IsEmpty();
            if (isEmpty)
            {
                returnMe = new RectangleF();
            }
            else
            {
                var f = s.GetFont(useDrawingFont);
                var hash = f.CacheHash;
                var text = s.Text;
                var tuple = new Tuple<string, int>(text, hash);
                var contains = _RBRSLCache.ContainsKey(tuple);
                if (contains)
                {
                    returnMe = _RBRSLCache[tuple];
                }
                else
                {
                    using (var p = new Paint())
                    {
						p.SetFont(f);
						var bounds = new Rect();
						p.GetTextBounds(s.Text, 0, s.Text.Length, bounds);
						var meters = p.GetFontMetricsInt();
						var textWidth = p.MeasureText(text);
                        var ascent = meters.Ascent;
                        var descent = meters.Descent;
                        var height = descent - ascent;
                        // The rectangle is in baseline coordinates: Y is the negative ascent, and
                        // the height spans ascent to descent. For ascent -28 and descent 7 the
                        // result is (0, -28, width, 35).
                        returnMe = new RectangleF(0, ascent, textWidth, height);
                     }

                    _RBRSLCache[tuple] = returnMe;
                }
            }
            return returnMe;
        }

        public override RectangleF RawBoundingRectangle(IAttributedString s, Boolean useDrawingFont, Single maxWidth=Single.NaN)
        {
            RectangleF returnMe;
            var simple = Single.IsNaN(maxWidth);
            var text = s.Text;
            if (string.IsNullOrEmpty(text))
            {
                returnMe = new RectangleF();
            }
            else
            {
                var f = s.GetFont(useDrawingFont);
                var hash = f.CacheHash;
                var tuple = new Tuple<string, int, float>(text, hash, maxWidth);
                if (_RBRMLCache.ContainsKey(tuple))
                {
                    returnMe = _RBRMLCache[tuple];
                }
                else if (simple)
                {
                    // Unwrapped text ends up in both caches, since RawBoundingRectangleSingleLine
                    // keeps its own.
                    returnMe = RawBoundingRectangleSingleLine(s, useDrawingFont);
                    _RBRMLCache[tuple] = returnMe;
                }
                else
                {
                    using (var p = new Paint())
                    {
                        p.SetFont(f);
                        var textPaint = new TextPaint(p);
                        var theTextWidth = textPaint.MeasureText(text);

                        
                        // Text no wider than maxWidth needs no wrapping, so a 90 pixel string with
                        // maxWidth 120 gets the single-line rectangle.
                        if (theTextWidth <= maxWidth)
                        {
                            returnMe = RawBoundingRectangleSingleLine(s, useDrawingFont);
                        }
                        else
                        {
                            // Wider text is laid out at maxWidth truncated to int. The result
                            // takes the layout's width, and its height covers every wrapped line.
                            var layout = new StaticLayout(s.Text, textPaint,
                                (int) maxWidth,
                                Layout.Alignment.AlignNormal,
                                1.0f,
                                0.0f, false);
                            var bounds = new Rect();
                            layout.GetLineBounds(0, bounds);

                            //it is necessary to extend this size because the read entry causes multiline text to scroll
                            var ascent = this.Ascent(s.GetFont(true));
                            returnMe = new RectangleF(bounds.Left, bounds.Top - ascent, layout.Width, layout.Height);
                        }
                    }
                    _RBRMLCache[tuple] = returnMe;
                }
            }
            return returnMe;
        }
    }
}

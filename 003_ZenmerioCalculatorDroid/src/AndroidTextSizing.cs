/*
 * Measures text with Android Paint: ascent, descent, cursor advance and bounding rectangles,
 * optionally wrapped at a maximum width. Bounding rectangles are cached by text, font hash and, in
 * the wrapping case, the width limit. Both caches grow until ClearCache empties them, which
 * happens when the initial view finishes loading.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Text;
using Zenmerio.Common;
using Zenmerio.Common.Notifications;
using CoreTuple = System.Tuple<string, int, float?>;
using Zenmerio.Common.Graphics.Native;
using System.Drawing;
using Zenmerio.Droid;

namespace Zenmerio.Calculator.Droid
{
    // Doesn't have a native representation;
    class AndroidTextSizing : TextSizing, IClearCache
    {
        /// <summary>
        /// Single-line cache, keyed by the text and the font's CacheHash.
        /// </summary>
        private IDictionary<Tuple<string, int>, RectangleF> _RBRSLCache =
            new Dictionary<Tuple<string, int>, RectangleF>();

        /// <summary>
        /// Keyed by text, font hash and maxWidth. A NaN width still hits the cache, because boxed
        /// Single.Equals treats NaN as equal to NaN.
        /// </summary>
        private IDictionary<CoreTuple, RectangleF> _RBRMLCache =
            new Dictionary<CoreTuple, RectangleF>();
        public AndroidTextSizing() {
            var nc = NotificationCenter.DefaultCenter;
            nc.AddObserver(this, NotificationKey.ViewControllerFinishedLoadingInitialView, n=>ClearCache());
        }
        /// <summary>
        /// Only the font's point size is set on the paint, so the default typeface is measured.
        /// Paint reports ascent as a negative number, hence Math.Abs.
        /// </summary>
        public override float RawAscent(CommonFont font) {
            using (var paint = new Paint()) {
                paint.TextSize = (font.GetPointSize());
                var value = paint.Ascent();
                var answer=Math.Abs(value);
                return answer;
            }
        }

        public void ClearCache()
        {
            _RBRMLCache.Clear();
            _RBRSLCache.Clear();
        }

        public override float RawDescent(CommonFont font) {
            using (var paint = new Paint()) {
                paint.TextSize = font.GetPointSize();
                var value = paint.Descent();
                var answer = Math.Abs(value);
                return answer;
            }
        }

        /// <summary>
        /// The rectangle starts at the font's ascent, which is negative, so it spans the baseline:
        /// ascent -30 and descent 8 give y -30 and height 38. The width is the advance from
        /// MeasureText. An empty string returns an empty rectangle without caching.
        /// </summary>
        public RectangleF RawBoundingRectangleSingleLine(IAttributedString s, bool useDrawingFont)
        {
            if (s.IsEmpty())
                return new RectangleF();
            var font = s.GetFont(useDrawingFont);
            var fontHash = font.CacheHash;
            var text = s.Text;
            var index = new Tuple<string, int>(text, fontHash);
            if (_RBRSLCache.ContainsKey(index))
            {
                var value = _RBRSLCache[index];
                return value;
            }
            using (var paint = new Paint())
            {
                paint.SetFont(font);
                
                var bounds = new Android.Graphics.Rect();
                paint.GetTextBounds(s.Text, 0, s.Text.Length, bounds);

                var metrics = paint.GetFontMetricsInt();
                

                var width = paint.MeasureText(text);
                var ascent = metrics.Ascent;
                var descent = metrics.Descent;
                var height = descent - ascent;
                var answer = new RectangleF(0, ascent, width, height);
                _RBRSLCache[index]= answer;
                return answer;
            }
        }

        /// <summary>
        /// Advance width measured with the drawing font; the result is not cached.
        /// </summary>
        public override float CursorAdvance(IAttributedString s) {
            using (var paint = new Paint()) {
                paint.SetFont(s.GetFont(true));
                var text = s.Text;
                var result = paint.MeasureText(text);
                return result;
            }
        }

        /// <summary>
        /// With no width limit, or with text that fits inside it, returns the single-line
        /// rectangle. Otherwise the text wraps in a StaticLayout at the truncated width (100.7
        /// gives 100). The result takes the whole layout's width and height, placed at the first
        /// line's left edge and at its top minus the drawing font's ascent.
        /// </summary>
        public override RectangleF RawBoundingRectangle(IAttributedString s, bool useDrawingFont, float maxWidth = Single.NaN) {
            var isMaxWidthNaN = Single.IsNaN(maxWidth);
            var text = s.Text;
            var empty = String.IsNullOrEmpty(text);
            if (empty)
                return new RectangleF();
            var font = s.GetFont(useDrawingFont);
            var fontHash = font.CacheHash;
            var maxWidthCache = (float?)maxWidth;
            var tuple = new CoreTuple(text, fontHash, maxWidthCache);
            if (_RBRMLCache.ContainsKey(tuple)) {
                var value= _RBRMLCache[tuple];
                return value;
            }
            RectangleF answer;

            if (isMaxWidthNaN) {
                answer = RawBoundingRectangleSingleLine(s, useDrawingFont);
                _RBRMLCache[tuple] = answer;
                return answer;
            }

            using (var paint = new Paint()) {
                paint.SetFont(font);
                var paintWithCompatibleType = new TextPaint(paint);
                var width = paintWithCompatibleType.MeasureText(text);

                if (width <= maxWidth) {
                    answer = RawBoundingRectangleSingleLine(s, useDrawingFont);
                    _RBRMLCache[tuple] = answer;
                    return answer;
                }

                var layout = new StaticLayout(s.Text, paintWithCompatibleType, (int)maxWidth, Android.Text.Layout.Alignment.AlignNormal, 1, 0, false);
                var bounds = new Android.Graphics.Rect();

                layout.GetLineBounds(0, bounds); // The earlier bounds are too tall
                var ascent = this.Ascent(s.GetFont(true));
                answer = new RectangleF(bounds.Left, bounds.Top - ascent, layout.Width, layout.Height);
                _RBRMLCache[tuple] = answer;
                return answer;
            }
        }
    }
}

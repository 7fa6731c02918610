using System;
using System.Drawing;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// Draws an editable text box.
    /// </summary>
    public class TextWithHintDrawer : ModelDrawer<TextWithHint>
    {
        private const float MINSHRINKAT = 3f;
        private const float REDUCTIONPER = 0.1f;
        private const float REDUCTIONTEXT = 3f;
        private const float REDUCTIONHINT = 2f;

        /// <summary>
        /// Given a TWH, what font is the text drawn with?
        /// </summary>
        /// <param name="twh"></param>
        /// <returns></returns>
        public CommonFont TextFont(TextWithHint twh) => CommonFonts.TextFont(twh.Scale);

        /// <summary>
        /// Given a TWH, what font is the hint drawn with?
        /// </summary>
        /// <param name="twh"></param>
        /// <returns></returns>
        public CommonFont HintFont(TextWithHint twh) => CommonFonts.HintFont(twh.Scale);

        private AttributedString AttributedText(TextWithHint twh, AttributedString recycleMe = null)
        {
            var text = twh.Text;
            // The recycled string is rebuilt only when the text changed, which keeps any shrunken
            // drawing font.
            if (text != recycleMe?.Text)
            {
                var attributes = TextFont(twh);
                Color c = Color.Black;
                recycleMe = AttributedStrings.CreateOrUpdate(text, attributes, c, recycleMe);
            }

            return recycleMe;
        }

        private Color HintColor => Color.FromArgb(25, 25, 25); //dark gray

        private AttributedString AttributedHint(TextWithHint twh, AttributedString recycleHint = null)
        {
            // A recycled hint is returned as it is, and is never rebuilt when the hint text
            // changes.
            if (recycleHint == null)
            {
                string hint = twh.Hint;
                var attributes = HintFont(twh);
                Color c = HintColor;
                recycleHint = AttributedStrings.CreateOrUpdate(hint, attributes, c, recycleHint);
            }

            return recycleHint;
        }

        public LinearMeasure MaxTextWidth(TextWithHint twh, float internalArrangedWidth, bool useDrawingFont, AttributedString recycleText = null)
        {
            // Always uses the whole arranged width; the other parameters are not used here.
            return (LinearMeasure)internalArrangedWidth;
        }

        public float TextHeight(TextWithHint twh, float maxTextWidth, bool useDrawingFont, AttributedString recycleText = null)
        {
            var t = AttributedText(twh, recycleText);
            float h = TextSizingAdditions.BoundingHeight(WJOperatingSystem.TS, t, useDrawingFont, maxTextWidth);
            return h;
        }

        public float HintHeight(TextWithHint twh, float maxHintWidth, bool useDrawingFont, AttributedString recycleHint = null)
        {
            var a = AttributedHint(twh, recycleHint);
            float ret = TextSizingAdditions.BoundingHeight(WJOperatingSystem.TS, a, useDrawingFont, maxHintWidth);
            return ret;
        }

        public override SizeF DoUnadjustedMeasureImplementation(SizeF internalAvailable, TextWithHint model)
        {
            float width = internalAvailable.Width;

            float w = (float)MaxTextWidth(model, width, false);
            float th = TextHeight(model, w, false);
            float hh = HintHeight(model, w, false);
            // Height is the wrapped text plus the hint stacked under it at the same width.
            float totalHeight = th + hh; //let the width be whatever the text calls for and is given;

            //This shrinks the layout width to the width the text draws at.
            if (model.ShrinksWidthIfPossible)
            {
                AttributedString atxt = AttributedText(model);
                AttributedString ahint = AttributedHint(model);
                var ts = WJOperatingSystem.TS;
                float wt = TextSizingAdditions.BoundingWidth(ts, atxt, false);
                float wh = TextSizingAdditions.BoundingWidth(ts, ahint, false);
                var sheet = StyleSheets.TextWithHint;
                // Width is the wider of text and hint, plus padding and 2 units; for example 40
                // and 55 with 10 padding gives 67, capped at the available width.
                float putWidth = (float)(sheet.GetPaddingQ(model, model).LinearWidth() + (LinearMeasure)Math.Max(wt, wh) + (LinearMeasure)2f);
                width = Math.Min(width, putWidth);
            }

            return new SizeF(width, totalHeight);
        }

        public float ContentY(RectangleF rect, TextWithHint twh, bool useDrawingFont, AttributedString recycleText, AttributedString recycleHint)
        {
            float w = rect.Width;
            float mtw = (float)MaxTextWidth(twh, w, useDrawingFont, recycleText);
            float tx = TextHeight(twh, mtw, useDrawingFont, recycleText);
            float hx = HintHeight(twh, mtw, useDrawingFont, recycleHint);
            float th = tx + hx;
            float h = rect.Height;
            // Centers the content vertically; content 60 high in a rect 40 high gives -10, meaning
            // it overflows.
            float y = (h - th) / 2;
            return y;
        }

        public float TextY(RectangleF rect, TextWithHint twh, bool useDrawingFont, AttributedString recycleText, AttributedString recycleHint)
        {
            float y0 = ContentY(rect, twh, useDrawingFont, recycleText, recycleHint);
            CommonFont f = TextFont(twh);
            float ascent = TextSizingAdditions.Ascent(WJOperatingSystem.TS, f);
            // Adds the ascent because the text is drawn from its baseline, not its top.
            float toMiddle = y0 + ascent;
            return toMiddle;
        }

        public float HintY(RectangleF rect, TextWithHint twh, bool useDrawingFont, AttributedString recycleText = null, AttributedString recycleHint = null)
        {
            float w = rect.Width;
            float y0 = ContentY(rect, twh, useDrawingFont, recycleText, recycleHint);
            float mtw = (float)MaxTextWidth(twh, w, useDrawingFont, recycleText);
            float textHeight = TextHeight(twh, mtw, useDrawingFont, recycleText);
            CommonFont f = HintFont(twh);
            float hintAscent = TextSizingAdditions.Ascent(WJOperatingSystem.TS, f);
            // The hint baseline sits under the full text block, plus the hint font's ascent.
            float hintBaseline = y0 + textHeight + hintAscent;
            return hintBaseline;
        }

        public override bool DrawImplementation(GraphicsContext g, RectangleF rect, TextWithHint twh)
        {
            float w = rect.Width;
            AttributedString s = AttributedText(twh);
            AttributedString h = AttributedHint(twh);
            float ty;
            float hy;
            float lastTy = float.NegativeInfinity;
            while (true)
            {
                /*Get BOTH positions and calculate the reduction factor after both are calculated,
                then shrink the fonts until the content fits.*/
                ty = ContentY(rect, twh, true, s, h);
                hy = HintY(rect, twh, true, s, h);
                float reduction = 0;
                // Shrinking starts only when the content overflows by more than 3 above and below;
                // ty = -20 gives a reduction of -2, and the text then shrinks by -6 and the hint
                // by -4.
                if (ty < -MINSHRINKAT)
                {
                    // At least -1 per round; the loop ends once a round no longer lifts the
                    // content.
                    reduction = Math.Min(-1, ty * REDUCTIONPER);
                }
                if (reduction == 0 || ty <= lastTy)
                {
                    break;
                }
                lastTy = ty;
                s.ChangeDrawingFontSize(reduction.MultiplyAndRound(REDUCTIONTEXT));
                h.ChangeDrawingFontSize(reduction.MultiplyAndRound(REDUCTIONHINT));
            }

            // Recomputed after shrinking; hy comes from the last round, which already used the
            // final fonts.
            ty = TextY(rect, twh, true, s, h);
            var w2 = (float)MaxTextWidth(twh, w, true);
            //NOTE that the text must be drawn first.
            GraphicsContextAdditions.DrawTextXY(g, s, rect.X, ty, w2);
            GraphicsContextAdditions.DrawTextXY(g, h, rect.X, hy, w2);

            return true;
        }
    }

    /// <summary>
    /// Factory functions for specific cases of TextWithHint.
    /// </summary>
    public static class TextWithHints
    {
        /// <summary>
        /// Uses a shrinking TWH.
        /// This would probably be the normal usage of TWH, but the behavior is opt-in 
        /// because it might cause subtle layout issues to suddenly shrink a let.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="hint"></param>
        /// <returns></returns>
        public static TextWithHint WidthShrinking(string text, string hint) => new TextWithHint(text, hint)
        {
            ShrinksWidthIfPossible = true,
        };

        /// <summary>
        /// Overload of <see cref="WidthShrinking(string, string)"/> with a hint getter.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="hint"></param>
        /// <returns></returns>
        public static TextWithHint WidthShrinking(string text, Func<string> hint) => new TextWithHint(() => text, hint)
        {
            ShrinksWidthIfPossible = true,
        };
    }
}

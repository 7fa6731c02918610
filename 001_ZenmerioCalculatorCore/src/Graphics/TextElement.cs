/*
 * Shows attributed text inside a bordered element and measures and draws it so it fits the space
 * the layout gives. Measuring first picks, from any other forms of the text, the first whose
 * one-line width fits, then sizes a copy with a fitted font. Drawing builds another fitted copy
 * against the arranged size, so the stored AttributedText keeps its own font size. Text, font,
 * colour and alignment all read and write through AttributedText, so they depend on it being set.
 * Accessibility reports the text locally unless TryToBeAccessible is turned off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics.TriangleSolver;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.AccessibilityStrats;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class TextElement : BorderedElement
    {

        /// <summary>
        /// Chains through the font overload to the black-text overload, so all three shorter
        /// constructors end with the same defaults.
        /// </summary>
        public TextElement(IElement parent, string text)
            : this(parent, text, CommonFonts.UnknownFont())
        {
        }


        public TextElement(IElement parent, string text, CommonFont font)
            : this(parent, text, font, Color.Black)
        {
        }



        /// <summary>
        /// The font is read through the getter each time, so it follows the font size setting.
        /// </summary>
        public TextElement(IElement parent, string text, Func<CommonFont> fontGetter, Color color)
            : this(parent, new AttributedString(text, fontGetter, color))
        {
        }
        /// <summary>
        /// Alignments left null keep whatever the new AttributedString holds, and the getters below
        /// then supply their fallbacks. The accessibility flag is set last, after the chained
        /// constructor has run.
        /// </summary>
        public TextElement(IElement parent, string text, CommonFont font, Color color, HorizontalAlignmentEnum? horizontalAlignment = null, VerticalAlignmentEnum? verticalAlignment = null, bool tryToBeAccessible = true)
            : this(parent, new AttributedString(text, font, color))
        {
            if (horizontalAlignment.HasValue)
                this.HorizontalAlignment = horizontalAlignment.Value;
            if (verticalAlignment.HasValue)
                this.VerticalAlignment = verticalAlignment.Value;
            TryToBeAccessible = tryToBeAccessible;
        }

        /// <summary>
        /// Every other constructor ends here. Shrinking is on by default, and 0.7 is the maximum
        /// shrink ratio passed when the drawing font size is computed.
        /// </summary>
        public TextElement(IElement parent, IAttributedString attributedText)
            : base(parent)
        {
            ShrinkTextToFit = true;
            AttributedText = attributedText;
            // The cast truncates, so a point size of 9.5 gives a minimum of 9.
            MinimumFontSize = (int)CommonFonts.MinimumLegibleFont().GetPointSize();
            SingleLineShrinkRatio = 0.7f;
        }
        public bool ShrinkTextToFit { get; set; }

        /// <summary>
        /// On by default: the element reads out its text as static text. Cells that repeat what
        /// their row already says turn it off.
        /// </summary>
        public bool TryToBeAccessible { get; set; } = true;

        /// <summary>
        /// When TryToBeAccessible is off, the choice goes to the base class, which is passed
        /// tryHard.
        /// </summary>
        public override AccessibilityStrategy GetAccessibilityStrategy(bool tryHard)
        {
            return TryToBeAccessible ? AccessibilityStrategies.Local : base.GetAccessibilityStrategy(tryHard);
        }

        public override AccessibilityInfo GetLocalAccessibilityInfo()
        {
            return new AccessibilityInfo(Text, true);
        }
        public float SingleLineShrinkRatio { get; set; }

        public int MinimumFontSize { get; set; }

        public string Text
        {
            get { return AttributedText.Text; }
            set { AttributedText.Text = value; }
        }
        public CommonFont Font
        {
            get { return AttributedText.GetFont(false); }
            // The setter replaces any getter with a closure over this fixed value, so the font
            // then stops following the font size setting described on the getter-based
            // constructor.
            set { AttributedText.FontGetter = () => value; }
        }
        public Color TextColor
        {
            get { return AttributedText.GetTextColor(); }
            set { AttributedText.SetTextColor(value); }
        }

        public VerticalAlignmentEnum VerticalAlignment
        {
            get
            {
                var verticalAlignmentQ = AttributedText.VerticalAlignmentQ;
                // An unset vertical alignment reads as Baseline, while an unset horizontal
                // alignment reads as the enum's default member.
                var res = verticalAlignmentQ ?? VerticalAlignmentEnum.Baseline;
                return res;
            }
            set { AttributedText.VerticalAlignmentQ = value; }
        }

        public HorizontalAlignmentEnum HorizontalAlignment
        {
            get
            {
                var alignment = AttributedText.HorizontalAlignmentQ;
                var res = alignment ?? default(HorizontalAlignmentEnum);
                return res;
            }
            set { AttributedText.HorizontalAlignmentQ = value; }
        }
        public IAttributedString AttributedText { get; set; }

        public override string CopyText() => Text;

        /// <summary>
        /// Other forms of the text, longest first; measuring picks the first that fits the width
        /// on one line, or the last when none does. Empty for an element with one text.
        /// </summary>
        public List<IAttributedString> PossibleTexts { get; set; } = new List<IAttributedString>();

        /// <summary>
        /// Makes the fitting possible text the one shown.
        /// </summary>
        void ChoosePossibleText(float availableWidth)
        {
            var possibilities = PossibleTexts;
            if (possibilities.Count > 0)
            {
                // Each candidate is measured as one line by the platform text service. With widths
                // 120, 90 and 60 and 100 available, the 90 form is chosen; with 50 available none
                // fits and the last (60) is used.
                var fitting = possibilities.FirstOrDefault(p => WJOperatingSystem.TS.BoundingWidth(p) <= availableWidth);
                // This replaces AttributedText itself, so Text, Font and later drawing all refer
                // to the chosen form.
                AttributedText = fitting ?? possibilities.Last();
            }
        }

        /// <summary>
        /// A copy whose drawing font size is fitted to availableSize, so the stored AttributedText
        /// keeps its own size.
        /// </summary>
        public static IAttributedString PossiblySingleLineAttributedString(IAttributedString attributedString, SizeF availableSize, int minimumFontSize, float maximumShrinkRatio)
        {
            // Copy-constructing lets ComputeDrawingFontSize change the copy's drawing size and not
            // the caller's string.
            var res = new AttributedString(attributedString);
            res.ComputeDrawingFontSize(availableSize, minimumFontSize, maximumShrinkRatio);
            return res;
        }
        protected IAttributedString AttributedTextForDrawing
        {
            get
            {

                var attribString = AttributedText;
                IAttributedString res;
                if (ShrinkTextToFit)
                {
                    // The text is fitted to the arranged size, and a new copy is built on every
                    // read, so Baseline and LocalDraw each get their own.
                    var arranged = this.InternalArrangedSize();
                    var minFontSize = MinimumFontSize;
                    var singleLineShrinkRatio = SingleLineShrinkRatio;
                    res = PossiblySingleLineAttributedString(attribString, arranged, minFontSize, singleLineShrinkRatio);
                }
                else
                    res = attribString;
                return res;
            }
        }

        /// <summary>
        /// Draws in content coordinates: the padding has already been applied to the context.
        /// </summary>
        public override void LocalDraw(GraphicsContext g)
        {

            // The base draws first, so the text is painted over it.
            base.LocalDraw(g);


            var attributedString = AttributedTextForDrawing;
            var frame = this.ContentBounds();
            g.DrawTextFoo(attributedString, frame);
        }
        public float Baseline
        {
            get
            {
                float baseline;
                // Without a layout there is no arranged rect to fit against, so the baseline is
                // reported as 0.
                if (this.HasLayout)
                {
                    var rect = Arranged;
                    var attributedStringForDrawing = AttributedTextForDrawing;
                    baseline = attributedStringForDrawing.BaselineInRect(rect);
                }
                else
                {

                    baseline = 0;

                }
                return baseline;
            }

        }
        public bool ExpandsMeasuredWidthToFill { get; set; }


        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {
            // Choosing before measuring means the size returned is the size of the form that will
            // also be drawn.
            ChoosePossibleText(internalAvailable.Width);
            var attrString = new AttributedString(AttributedText);
            // The width is fixed to the available width and the height is unbounded
            // (float.MaxValue), so only width limits the shrinking. The minimum size here is 1
            // rather than MinimumFontSize.
            attrString.ComputeDrawingFontSize(new SizeF(internalAvailable.Width, float.MaxValue), 1, SingleLineShrinkRatio);
            var internalSize = WJOperatingSystem.TS.BoundingSize(attrString, true, internalAvailable.Width);
            SizeL toMeasure = new SizeL(internalSize);

            // When set, the measured width is combined with the available width through
            // MaxDefined, so the element can claim the row's width and not just its text's.
            if (ExpandsMeasuredWidthToFill)
                toMeasure.Width = toMeasure.Width.MaxDefined(internalAvailable.Width);

            return toMeasure;
        }
        public override void Arrange(RectangleF assigned)
        {
            base.Arrange(assigned);
        }

    }
}

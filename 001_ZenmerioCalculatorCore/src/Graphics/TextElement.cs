using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics.TriangleSolver;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// A bordered text element that can shrink its font to fit the size it is arranged into.
    /// </summary>
    public class TextElement : BorderedElement
    {

        public TextElement(string text)
            : this(text, PCLFonts.UnknownFont)
        {
        }


        public TextElement(string text, PCLFont font)
            : this(text, font, Color.Black)
        {
        }


        public TextElement(string text, PCLFont font, Color color)
            : this(new AttributedString(text, font, color))
        {
        }
        public TextElement(string text, PCLFont font, Color color, HorizontalAlignmentEnum? horizontialAlignment, VerticalAlignmentEnum? verticalAlignment)
            : this(new AttributedString(text, font, color))
        {
            if (horizontialAlignment.HasValue)
                this.HorizontalAlignment = horizontialAlignment.Value;
            if (verticalAlignment.HasValue)
                this.VerticalAlignment = verticalAlignment.Value;
        }

        /// <summary>
        /// Every constructor ends here, so shrink-to-fit is on by default, limited by the minimum
        /// legible font size and a 0.7 shrink ratio.
        /// </summary>
        public TextElement(AttributedString attributedText)
        {
            ShrinkTextToFit = true;
            AttributedText = attributedText;
            MinimumFontSize = (int)PCLFonts.MinimumLegibleFont.PointSize;
            SingleLineShrinkRatio = 0.7f;
        }
        public bool ShrinkTextToFit { get; set; }
        public float SingleLineShrinkRatio { get; set; }

        public int MinimumFontSize { get; set; }

        public string Text
        {
            get { return AttributedText.Text; }
            set { AttributedText.Text = value; }
        }
        public PCLFont Font
        {
            get { return AttributedText.Font; }
            set { AttributedText.Font = value; }
        }
        public Color TextColor
        {
            get { return AttributedText.Color; }
            set { AttributedText.Color = value; }
        }

        public VerticalAlignmentEnum VerticalAlignment
        {
            get
            {
                var verticalAlignmentQ = AttributedText.VerticalAlignmentQ;
                // When no vertical alignment is set, baseline alignment is assumed.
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
        public AttributedString AttributedText { get; set; }

        /// <summary>
        /// If the fitted size equals the current point size, the same instance is returned.
        /// Otherwise a copy is made and its font is resized, so the stored AttributedText keeps its
        /// size.
        /// </summary>
        public static AttributedString PossiblySingleLineAttributedString(AttributedString attributedString, SizeF availableSize, int minimumFontSize, float maximumShrinkRatio)
        {

            var singleLineFontSize = AttributedStringAdditions.MultilineFontSizeThatFits(attributedString, availableSize, minimumFontSize, maximumShrinkRatio);
            AttributedString res;
            if (singleLineFontSize == attributedString.Font.PointSize)
                res = attributedString;
            else
            {
                res = new AttributedString(attributedString);
                res.Font.PointSize = singleLineFontSize;
            }
            return res;
        }
        /// <summary>
        /// This is recomputed on every read from the current arranged size, so drawing and Baseline
        /// use the same fitted font.
        /// </summary>
        protected AttributedString AttributedTextForDrawing
        {
            get
            {

                var attribString = AttributedText;
                AttributedString res;
                if (ShrinkTextToFit)
                {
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

        public override void Draw(GraphicsContext g)
        {

            base.Draw(g);


            var attributedString = AttributedTextForDrawing;
            var frame = this.ContentFrame();
            g.DrawText(attributedString, frame);
        }
        public float Baseline
        {
            get
            {
                float baseline;
                // Before layout there is no rectangle to measure against, so the baseline is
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


        /// <summary>
        /// Measurement uses the unshrunk text. ExpandsMeasuredWidthToFill widens the result to the
        /// full available width.
        /// </summary>
        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {
            var attrString = AttributedText;
            var internalSize = Settings.TS.BoundingSizeWithSingleLineShrinkage(attrString, internalAvailable.Width, SingleLineShrinkRatio);
            SizeL toMeasure = new SizeL(internalSize);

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

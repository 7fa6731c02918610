/*
 * Builds a black overlay panel with a light-grey rectangular border and one text child that tells
 * the user to press a highlighted key to assign or remove a secondary key meaning. The two static
 * factories supply the message and call the private constructor, which creates the TextElement.
 * Layout works in three steps. MeasureChildren shrinks the available size by the border and inner
 * margin on both sides, the self-measure adds that amount back to the text height, and
 * ArrangeChildrenIfPossible places the text at TextFrame. LocalDraw then strokes the border over
 * the black background.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics
{
	internal partial class ProgrammingOverlayElement : Element
	{
        public float BorderThickness
        {
            get
            {
                // An odd whole value is lowered by one so the thickness halves evenly in
                // LocalDraw. For example 9 becomes 8, while a fractional value such as 8.5 is
                // returned unchanged.
                float result = Screen.MainScreen.ScreenCM(0.3f);
                if (result % 2 == 1)
                {
                    result--;
                }
                return result;
            }
        }

        public float MarginInsideBorder
        {
            get
            {
                return Screen.MainScreen.ScreenCM(0.2f);
            }
        }

        public float TextWidthDelta
        {
            get
            {
                float borderThickness = BorderThickness;
                float marginInsideBorder = MarginInsideBorder;
                // This is border plus inner margin, counted on both sides. With a thickness of 8
                // and a margin of 6 it is 28.
                return 2 * (borderThickness + marginInsideBorder);
            }
        }

        public CommonFont TextFont
        {
            get
            {
                return CalculatorFonts.ProgrammingOverlayElementFont();
            }
        }

        #region static methods
        public static string DisplayText(string programText)
        {
            return $"Press a highlighted key to give it a secondary meaning of {programText}.  Press any other key to cancel.";
        }

        public static Color GetForegroundColor()
        {
            return Color.FromArgb(204, 204, 204);
        }

        public static ProgrammingOverlayElement ElementForProgramming(IElement parent, string programText)
        {
            string displayText = DisplayText(programText);
            return new ProgrammingOverlayElement(parent, displayText);
        }

        public static ProgrammingOverlayElement ElementForDeprogramming(IElement parent)
        {
            string displayText = "Press a highlighted key to remove its secondary meaning.  Press any other key to cancel.";
            return new ProgrammingOverlayElement(parent, displayText);
        }
        #endregion

        /// <summary>
        /// Private, so instances come only from ElementForProgramming or ElementForDeprogramming.
        /// The text child is created here and must exist before any measure, arrange or draw.
        /// </summary>
        /// <summary>
        /// The text shown inside the border.
        /// </summary>
        public TextElement TextElement { get; set; }

        private ProgrammingOverlayElement(IElement parent, string displayText) : base(parent)
        {
            CommonFont textFont = TextFont;
            Color foregroundColor = GetForegroundColor();
            var textElement = new TextElement(this, displayText, textFont, foregroundColor);
            TextElement = textElement;
            SetBackgroundColor(Color.Black);
        }

        public override void MeasureChildren(SizeF available)
        {
            float textWidthDelta = TextWidthDelta;
            // Both axes lose the full delta. With a delta of 28 and 300 by 200 available, the text
            // is measured in 272 by 172.
            var constrained = new SizeF(available.Width - textWidthDelta, available.Height - textWidthDelta);
            TextElement.Measure(constrained);
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            SizeF textMeasured = TextElement.Measured;
            float textWidthDelta = TextWidthDelta;
            // Takes all the offered width, but only as much height as the measured text needs plus
            // the border and margin above and below it.
            return new SizeF(internalAvailable.Width, textMeasured.Height + textWidthDelta);
        }

        public RectangleF TextFrame
        {
            get
            {
                SizeF textMeasured = TextElement.Measured;
                float textWidthDelta = TextWidthDelta;
                // Half the delta is one border plus one margin. In the example above the text
                // starts at (14, 14), inside both.
                return new RectangleF(textWidthDelta / 2, textWidthDelta / 2, textMeasured.Width, textMeasured.Height);
            }
        }

        protected override void ArrangeChildrenIfPossible()
        {
            base.ArrangeChildrenIfPossible();
            RectangleF textFrame = TextFrame;
            TextElement.Arrange(textFrame);
        }

        public override void LocalDraw(GraphicsContext g)
        {
            float borderThickness = BorderThickness;
            // Insetting the bounds by half the thickness keeps a stroke of that width, centred on
            // the rectangle's edge, inside the element.
            var borderThicknesses = new ThicknessF(borderThickness / 2, borderThickness / 2, borderThickness / 2, borderThickness / 2);
            RectangleF borderEdge = this.Bounds().Inset(borderThicknesses);
            Color foregroundColor = GetForegroundColor();
            g.DrawRectangle(borderEdge, foregroundColor, borderThickness);
            g.DrawPath();
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            IElement textElement = TextElement;
            // The text element is the only default child, so it is the only one measured, arranged
            // and drawn with the overlay.
            return new List<IElement> { textElement };
        }
	}
}

using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class DateElement : Element
    {
        public const string BackgroundImagePath = "DaysBetweenDates.dateCalculator-date";

        public DateElement(DateTime date, PCLFont font, Color textColor)
        {
            Date = date;
            Font = font;
            TextColor = textColor;

            // The three children must exist before any measure or arrange call, since those paths
            // dereference them without null checks.
            CreateChildren();
        }

        public ImageElement BackgroundImage { get; set; }
        public DateTime Date { get; set; }
        Color TextColor { get; set; }
        public void SetTextColor(Color textColor)
        {
            TextColor = textColor;
            WeekdayElement.TextColor = textColor;
            MonthDayYearElement.TextColor = textColor;
        }
        public PCLFont Font { get; set; }
        public TextElement WeekdayElement { get; set; }
        public TextElement MonthDayYearElement { get; set; }
        /// <summary>
        /// Rebuilds both texts from the new date; pass invalidate false when a later redraw is
        /// already due.
        /// </summary>
        public void UpdateDate(DateTime date, bool invalidate)
        {
            Date = date;

            var weekDayText = WeekdayText;
            WeekdayElement.Text = weekDayText;

            var dateText = MonthDayYearText;
            MonthDayYearElement.Text = dateText;

            if (invalidate) Invalidate();
        }

        /// <summary>
        /// The weekday line is drawn at 88% of the main font size.
        /// </summary>
        public PCLFont WeekdayFont { get { return Font.Times(0.88f); } }
        public string WeekdayText { get { return Date.DayOfWeek.ToString(); } }
        /// <summary>
        /// Five M characters still give the full month name, so the width is bounded by the longest
        /// month name.
        /// </summary>
        public string MonthDayYearText { get { return Date.ToString("MMMMM d, yyyy"); } }
        public void CreateWeekday()
        {
            WeekdayElement = new TextElement
                (
                    new AttributedString
                        (
                        WeekdayText,
                        WeekdayFont,
                        TextColor,
                        null
                        )
                        {
                            HorizontalAlignmentQ = HorizontalAlignmentEnum.Center
                        }
                );
        }
        public void CreateMonthDayYear()
        {
            MonthDayYearElement = new TextElement
                (
                    new AttributedString
                        (
                        MonthDayYearText,
                        Font,
                        TextColor,
                        null
                        )
                        {
                            HorizontalAlignmentQ = HorizontalAlignmentEnum.Center
                        }
                );
        }
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            return new List<IElement>() { BackgroundImage, WeekdayElement, MonthDayYearElement };
        }
        public void CreateBackgroundImage()
        {
            BackgroundImage = new ImageElement
                (
                    BackgroundImagePath,
                    ThicknessF.ProportionalThicknessCM(0.1f)
                );
        }
        public void CreateChildren()
        {
            CreateBackgroundImage();
            CreateWeekday();
            CreateMonthDayYear();
        }
        /// <summary>
        /// The weekday is pinned to the top centre and the date to the bottom centre, and the
        /// background fills the whole area behind them.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            WeekdayElement.ArrangeWithNail(internalSize, 0.5f, 0.0f, 0.5f, 0.0f, internalSize.Width, float.MinValue);
            MonthDayYearElement.ArrangeWithNail(internalSize, 0.5f, 1.0f, 0.5f, 1.0f, internalSize.Width, float.MinValue);
            BackgroundImage.Arrange(internalSize.ToRectangleF());
        }
        /// <summary>
        /// A long month name with wide digits, so every real date fits inside the measured width.
        /// </summary>
        public const string TestTextForSizing = "September 30, 2999";
        /// <summary>
        /// The size never depends on the current date, so changing it never needs a re-measure. The
        /// height is two lines of the main font, and the width gets one extra unit to avoid
        /// clipping after rounding.
        /// </summary>
        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            var font = Font;
            var textToUseForMeasuring = TestTextForSizing;
            var text = new AttributedString(textToUseForMeasuring, font, Color.Black, null);
            var proto = TextSizingAdditions.BoundingRectangle(Settings.TS, text);
            var proto2 = proto.Size;
            var width = ((proto2.Width + 1.0f)).RoundToFloat();
            var height = (proto2.Height * 2).RoundToFloat();

            var r = new SizeL(width, height);
            return r;
        }
    }
}

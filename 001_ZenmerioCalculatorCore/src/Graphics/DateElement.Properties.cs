/*
 * Holds the state of a date display element and the constructor that fills it in. The constructor
 * stores the date and text colour and copies the given font's size, bold and italic flags into a
 * CommonFont. These fields are all assigned before CreateChildren runs, and the child elements are
 * kept in the properties declared here.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    internal partial class DateElement
    {
        public const string BackgroundImagePath = "DaysBetweenDates.dateCalculator-date";

        public DateElement(DateTime date, PCLFont font, Color textColor) : base(null)
        {
            Date = date;
            Font = new CommonFont(font.PointSize, font.Bold, font.Italic);
            TextColor = textColor;

            CreateChildren();
        }

        public ImageElement BackgroundImage { get; set; }
        public DateTime Date { get; set; }
        Color TextColor { get; set; }
        public CommonFont Font { get; set; }
        public TextElement WeekdayElement { get; set; }
        public TextElement MonthDayYearElement { get; set; }
        public const string TestTextForSizing = "September 30, 2999";
    }
}

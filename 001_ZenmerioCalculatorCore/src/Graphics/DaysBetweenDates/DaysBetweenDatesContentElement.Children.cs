/*
 * Sets up the days-between-dates content area: the constructor builds its children from the given
 * context, then sets a light grey background. The DatePicker and Display properties hold the two
 * child elements.
 */
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Contexts;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.DaysBetweenDates
{
    internal partial class DaysBetweenDatesContentElement
    {
        public DaysBetweenDatesContentElement(DaysBetweenDatesContext context) : base(null)
        {
            CreateChildren(context);

            SetBackgroundColor(Color.FromArgb(217, 217, 217));
        }
        public DatePickerElement DatePicker { get; set; }
        public DaysBetweenDatesDisplayElement Display { get; set; }
    }
}

/*
 * Lays out a date picker beside or above the days-between-dates display and ties both to one
 * DaysBetweenDatesContext. The constructor builds the picker first, seeded with the context's
 * active date, and its change callback forwards every new date to context.DateSelected; the
 * display is built after it. Update refreshes the display from the context and animates the picker
 * to the active date. Arrangement picks a landscape layout when the internal width exceeds the
 * height, otherwise portrait.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.DaysBetweenDates
{
    internal partial class DaysBetweenDatesContentElement
        : Element
    {
        /// <summary>
        /// When the active date differs from the picker's, the picker's setter also fires
        /// OnDateChangedAction, so context.DateSelected is called back with that same date.
        /// </summary>
        public void Update(DaysBetweenDatesContext context)
        {
            this.Display.Update(context: context);
            var datePicker = this.DatePicker;
            var activeDate = context.GetActiveDate();
            var animated = true;
            datePicker.SetSelectedDate(date: activeDate, animate: animated);
        }

        public void CreateDatePicker(DaysBetweenDatesContext context)
        {
            var parent = this as IElement;
            var initialDate = context.GetActiveDate();
            var datePicker = new DatePickerElement(parent: parent, selectedDate: initialDate);
            datePicker.OnDateChangedAction = delegate(System.DateTime dt)
            {
                context.DateSelected(dt: dt);
            };
            this.DatePicker = datePicker;
        }

        public void CreateDisplay(DaysBetweenDatesContext context)
        {
            var parent = this as IElement;
            var display = new DaysBetweenDatesDisplayElement(parent: parent, context: context);
            this.Display = display;
        }

        public void CreateChildren(DaysBetweenDatesContext context)
        {
            this.CreateDatePicker(context: context);
            this.CreateDisplay(context: context);
        }

        public DaysBetweenDatesContentElement(IElement parent, DaysBetweenDatesContext context)
            : base(parent: parent)
        {
            this.CreateChildren(context: context);
        }

        /// <summary>
        /// Children are listed picker first, then display.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            IElement date_picker = this.DatePicker;
            IElement display = this.Display;
            return new List<IElement>() { date_picker, display };
        }

        /// <summary>
        /// Portrait: the picker keeps its measured size and is centered horizontally at the top,
        /// and the display takes the full width below it. For a 400x700 area and a 320x216 picker,
        /// the picker sits at x 40 and the display gets y 216 and height 484.
        /// </summary>
        public void UnadjustedArrangeChildrenPortrait(SizeF internalSize)
        {
            var dp = this.DatePicker;
            var dp_measured = dp.Measured;
            float dp_width = dp_measured.Width;
            float dp_height = dp_measured.Height;
            float ac_width = internalSize.Width;
            float ac_height = internalSize.Height;
            float dp_x = (ac_width - dp_width) / 2f;
            dp_x = dp_x.RoundToFloat();
            var dp_frame = new RectangleF(x: dp_x, y: 0f, width: dp_width, height: dp_height);
            dp.Arrange(dp_frame);
            float display_height = ac_height - dp_height;
            var display_frame = new RectangleF(x: 0f, y: dp_height, width: ac_width, height: display_height);
            this.Display.Arrange(display_frame);
        }

        /// <summary>
        /// Landscape: the picker sits on the left edge at its measured size, and the display fills
        /// the remaining width to the right at full height.
        /// </summary>
        public void UnadjustedArrangeChildrenLandscape(SizeF internalSize)
        {
            var dp = this.DatePicker;
            var dpMeasured = dp.Measured;
            float dpWidth = dpMeasured.Width;
            float dpHeight = dpMeasured.Height;
            float acWidth = internalSize.Width;
            float acHeight = internalSize.Height;
            float dpY;
            // The picker is centered vertically only when the area is taller than it; otherwise it
            // is pinned to the top rather than given a negative y.
            if (acHeight > dpHeight)
            {
                dpY = (acHeight - dpHeight) / 2f;
                dpY = dpY.RoundToFloat();
            }
            else
            {
                dpY = 0f;
            }
            var dpFrame = new RectangleF(x: 0f, y: dpY, width: dpWidth, height: dpHeight);
            dp.Arrange(dpFrame);
            var displayFrame = new RectangleF(x: dpWidth, y: 0f, width: acWidth - dpWidth, height: acHeight);
            this.Display.Arrange(displayFrame);
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            float internalWidth = internalSize.Width;
            float internalHeight = internalSize.Height;
            // A square area counts as portrait because the comparison is strict.
            bool landscape = internalWidth > internalHeight;
            if (landscape == true)
            {
                this.UnadjustedArrangeChildrenLandscape(internalSize: internalSize);
            }
            else
            {
                this.UnadjustedArrangeChildrenPortrait(internalSize: internalSize);
            }
        }
    }
}

using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Contexts;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.DaysBetweenDates
{
    public class DaysBetweenDatesContentElement : Element
    {
        public DaysBetweenDatesContentElement(DaysBetweenDatesContext context)
        {
            CreateChildren(context);

            BackgroundColor = Color.FromArgb(217, 217, 217);
        }
        public DatePickerElement DatePicker { get; set; }
        public DaysBetweenDatesDisplayElement Display { get; set; }
        /// <summary>
        /// The display is updated before the picker is moved to the context's active date.
        /// </summary>
        public void Update(DaysBetweenDatesContext context)
        {
            Display.Update(context);

            DatePicker.SetSelectedDate(context.GetActiveDate(), true);
        }
        public void CreateDatePicker(DaysBetweenDatesContext context)
        {
            var date = context.GetActiveDate();
            var elt = new DatePickerElement(date);
            // Picking a date reports it back to the context, which owns the selected date.
            elt.OnDateChangedAction = dt => context.DateSelected(dt);
            DatePicker = elt;
        }
        public void CreateDisplay(DaysBetweenDatesContext context)
        {
            var display = new DaysBetweenDatesDisplayElement(context);
            Display = display;
        }
        public void CreateChildren(DaysBetweenDatesContext context)
        {
            CreateDatePicker(context);
            CreateDisplay(context);
        }
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            return new List<IElement>() { DatePicker, Display };
        }
        /// <summary>
        /// In portrait the picker is centred at the top and the display fills the height below it.
        /// A picker taller than the area leaves the display with a negative height.
        /// </summary>
        public void UnadjustedArrangeChildrenPortrait(SizeF internalSize)
        {
            var datePicker = DatePicker;
            var datePickerSize = datePicker.Measured;
            var datePickerWidth = datePickerSize.Width;
            var datePickerHeight = datePickerSize.Height;

            var iw = internalSize.Width;
            var ih = internalSize.Height;

            var dateLeft = ((iw - datePickerWidth) / 2).RoundToFloat();
            var dateRectangle = new RectangleF(dateLeft, 0, datePickerWidth, datePickerHeight);
            datePicker.Arrange(dateRectangle);

            var displayHeight = ih - datePickerHeight;

            var displayRectangle = new RectangleF(0, datePickerHeight, iw, displayHeight);

            var display = Display;
            display.Arrange(displayRectangle);
        }
        public void UnadjustedArrangeChildrenLandscape(SizeF internalSize)
        {
            var datePicker = DatePicker;
            var datePickerSize = datePicker.Measured;
            var datePickerWidth = datePickerSize.Width;
            var datePickerHeight = datePickerSize.Height;

            var iw = internalSize.Width;
            var ih = internalSize.Height;

            float dateTop;

            // The picker is centred vertically only when there is room; otherwise it is
            // top-aligned and may overflow.
            if (ih > datePickerHeight)
            {
                dateTop = ((ih - datePickerHeight) / 2).RoundToFloat();
            }
            else
            {
                dateTop = 0;
            }
            
            var dateRectangle = new RectangleF(0, dateTop, datePickerWidth, datePickerHeight);
            datePicker.Arrange(dateRectangle);

            // The display takes the full height and all the width to the right of the picker.
            var displayRectangle = new RectangleF(datePickerWidth, 0, iw - datePickerWidth, ih);

            var display = Display;
            display.Arrange(displayRectangle);
        }
        public override void UnadjustedArrangeChildren(System.Drawing.SizeF internalSize)
        {
            // A square area is arranged as portrait.
            var isLandscape = (internalSize.Width > internalSize.Height);
            if (isLandscape)
            {
                UnadjustedArrangeChildrenLandscape(internalSize);
            }
            else
            {
                UnadjustedArrangeChildrenPortrait(internalSize);
            }
        }
    }
}

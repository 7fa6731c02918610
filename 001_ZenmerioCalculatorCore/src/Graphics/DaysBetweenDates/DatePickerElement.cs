/*
 * Holds the date chosen in a date picker and mirrors it onto the platform's native picker control.
 * The public SetSelectedDate stores a new date and invokes OnDateChangedAction only when it
 * differs from the current one. The internal overload makes the same check, goes through that
 * public setter, and then pushes the date to the native element with or without animation.
 * Measuring asks the native element for its size before the base measurement runs.
 */
using System;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Core.Graphics.DaysBetweenDates
{
    internal partial class DatePickerElement
        : Element, IDatePickerElement, IScrollerVisibilityChanged
    {
        public DatePickerElement(IElement parent, DateTime selectedDate)
            : base(parent: parent)
        {
            this._SelectedDate = selectedDate;
        }

        public override ElementType GetElementType()
        {
            return ElementType.DatePicker;
        }

        public override bool IsNativelySized => true;

        public DateTime GetSelectedDate()
        {
            var selectedDate = this._SelectedDate;
            return selectedDate;
        }

        /// <summary>
        /// Setting the same date again does nothing, so listeners hear each distinct change once.
        /// </summary>
        public void SetSelectedDate(DateTime date)
        {
            var oldValue = this.GetSelectedDate();
            var valueChanged = date != oldValue;
            if (valueChanged == true)
            {
                this._SelectedDate = date;
                this.OnDateChangedAction?.Invoke(obj: date);
            }
        }

        /// <summary>
        /// The stored value and callback are updated before the native control, so listeners
        /// already have the new date when the native picker moves to it.
        /// </summary>
        internal void SetSelectedDate(DateTime date, bool animate)
        {
            var oldValue = this.GetSelectedDate();
            var valueChanged = date != oldValue;
            if (valueChanged == true)
            {
                this.SetSelectedDate(date: date);
                var nativeElement = this.GetNativeElement();
                var datePicker = nativeElement as INativeDatePickerElement;
                datePicker.SetSelectedDate(date: date, animate: animate);
            }
        }

        public override SizeF DoMeasure(SizeF available)
        {
            // Sizing from the native control runs before base.DoMeasure, and the base result is
            // what is returned.
            this.GetSizeFromNativeElement(available: available);
            var base_measured = base.DoMeasure(available: available);
            return base_measured;
        }
    }
}

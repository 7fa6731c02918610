using System;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.DaysBetweenDates
{
    /// <summary>
    /// Date picker element whose size and on-screen control come from the native element. The
    /// selected date is tracked here.
    /// </summary>
    public class DatePickerElement
        :
        Element,
        IDatePickerElement
    {
        public DatePickerElement(DateTime selectedDate)
        {
            this._SelectedDate = selectedDate;
        }

        public override ElementType GetElementType()
        {
            return ElementType.DatePicker;
        }

        public override bool IsNativelySized
        {
            get { return true; }
        }

        private DateTime _SelectedDate
        {
            get;
            set;
        }

        public DateTime GetSelectedDate()
        {
            var retval = this._SelectedDate;
            return retval;
        }

        public Action<DateTime> OnDateChangedAction { get; set; }

        /// <summary>
        /// Fires OnDateChangedAction only when the date actually changes. Setting the same date is
        /// a no-op.
        /// </summary>
        public void SetSelectedDate(DateTime date)
        {
            var currentDate = this.GetSelectedDate();
            if (date != currentDate)
            {
                this._SelectedDate = date;
                var action = this.OnDateChangedAction;
                if (action != null)
                {
                    action(date);
                }
            }
        }

        /// <summary>
        /// Also pushes the new date to the native picker, optionally animated. The native element
        /// is assumed to implement INativeDatePickerElement; otherwise the cast yields null and the
        /// call throws.
        /// </summary>
        internal void SetSelectedDate(DateTime date, bool animate)
        {
            var currentDate = this.GetSelectedDate();
            if (date != currentDate)
            {
                // Runs through the public overload so the change callback fires before the native
                // control is updated.
                this.SetSelectedDate(date);
                var nativeElement = this.GetNativeElement();
                var pickerElement = nativeElement as Native.INativeDatePickerElement;
                pickerElement.SetSelectedDate(
                    date,
                    animate
                    );
            }
        }

        public override SizeF DoMeasure(SizeF available)
        {
            // Takes its size from the native element before the base measure runs.
            this.GetSizeFromNativeElement(available);
            var baseMeasure = base.DoMeasure(available);
            return baseMeasure;
        }
    }
}

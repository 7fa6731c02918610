/*
 * Partial part of the date picker holding its constructor, the current selected date and a
 * settable callback slot for date changes.
 */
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
    internal partial class DatePickerElement
    {
        /// <summary>
        /// The initial date is stored as given, and nothing here invokes OnDateChangedAction.
        /// </summary>
        public DatePickerElement(DateTime selectedDate) : base(null)
        {
            this._SelectedDate = selectedDate;
        }

        private DateTime _SelectedDate
        {
            get;
            set;
        }

        public Action<DateTime> OnDateChangedAction { get; set; }
    }
}

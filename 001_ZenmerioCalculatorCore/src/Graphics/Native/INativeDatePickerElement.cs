using System;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics.Native
{
    public interface INativeDatePickerElement : INativeElement
    {
        /// <summary>
        /// Sets the selected date.
        /// </summary>
        /// <param name="date">The date.</param>
        void SetSelectedDate(DateTime date, bool animate);
    }
}

/*
 * Gives the plain view factory base a delegate that builds an AndroidDatePicker from any element
 * and its parent group via GetOrCreate.
 */
using System;
using System.Drawing;

using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Views;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;

using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Droid
{
    public class AndroidDatePickerFactory : Common.Graphics.Native.NativePlainViewFactory<View, ViewGroup, AndroidDatePicker>
    {
        public override Func<IElement, ViewGroup, AndroidDatePicker> GetConstructor()
        {
            return (IElement e, ViewGroup parent) =>
            {
                // An element that is not a date picker element becomes null here and is passed on
                // as is.
                var datePicker = e as IDatePickerElement; 
				var widget = AndroidDatePicker.GetOrCreate (parent, datePicker);
                return widget;
            };
        }
    }

}

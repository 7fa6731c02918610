/*
 * Gives the plain-view factory a constructor that turns an element and its parent group into an
 * AndroidDatePicker through GetOrCreate.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Core.Graphics.Native;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid
{
	public class AndroidDatePickerFactory:
		NativePlainViewFactory<View, ViewGroup, AndroidDatePicker>
	{
		public AndroidDatePickerFactory()
		{
		}

		public override
			Func<IElement, ViewGroup, AndroidDatePicker> GetConstructor()
		{
			return
				(e, parent) =>
				{
					// An element that is not an IDatePickerElement becomes null here, and that
					// null goes on to GetOrCreate.
					var conversion = e as IDatePickerElement;
					var result = AndroidDatePicker.GetOrCreate(parent, conversion);
					return result;
				};
		}
	}
}

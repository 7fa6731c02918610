/*
 * Date picker element whose selected DateTime can be read and set.
 */
using System;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics
{
	public interface IDatePickerElement : IElement
	{
		DateTime GetSelectedDate();
		void SetSelectedDate(DateTime someDate);
	}
}

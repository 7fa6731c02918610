/*
 * Date picker element: the full element contract (layout, binding, touch, scroll offset, keyboard
 * hiding, measure and arrange requests) plus a selected date that callers can read and set.
 */
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.SystemKeyboard;
using System;

namespace Zenmerio.Calculator.Core.Graphics
{
	/**
	 * An element displaying a date picker object.
	 */
	public interface IDatePickerElement : IElement, ILayout, IBindAccessory, IBindSelectItem, ITouchHandler, IGetNativeScrollOffset, IHideSystemKeyboard, IRequestArrangeStrategy, IRequestMeasureStrategy
	{
		DateTime GetSelectedDate ();
		void SetSelectedDate(DateTime someDate);
	}
}

/*
 * A display store that computes its display on each GetDisplay call by passing a display input and
 * the current Value to the Convert function. The input is the type's default unless a subclass
 * overrides GetDisplayInputForConvert.
 */
using Zenmerio.Common.GenericProperties;
using System;

namespace Zenmerio.Calculator.Core.Commands.GenericProperties
{
	public class ConvertingGenericPropertyDisplayStore<TData, TDisplay> : GenericPropertyDisplayStore<TData, TDisplay>
	{
		protected ConvertingGenericPropertyDisplayStore()
		{ }

		public ConvertingGenericPropertyDisplayStore(
			Func<TDisplay, TData, TDisplay> convert
		) : this()
		{
			Convert = convert;
		}

		public static ConvertingGenericPropertyDisplayStore<TData, TDisplay> Create(
			Action<IGetDisplay<TDisplay>> notifyDisplay,
			Func<TDisplay, TData, TDisplay> convert
		)
		{
			return new ConvertingGenericPropertyDisplayStore<TData, TDisplay>(convert)
			{
				NotifyDisplay = notifyDisplay
			};
		}
		protected Func<TDisplay, TData, TDisplay> Convert { get; set; }

		/// <summary>
		/// This is the override point; the base returns default, which is null for reference types.
		/// </summary>
		protected virtual TDisplay GetDisplayInputForConvert()
		{
			return default(TDisplay);
		}

		public override TDisplay GetDisplay()
		{
			var data = Value;
			var convert = Convert;
			var displayInput = GetDisplayInputForConvert();
			return convert(displayInput, data);
		}
	}
}

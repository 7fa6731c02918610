/*
 * Wraps the platform date picker as a native element bound to a date model. The model's date seeds
 * the picker, SetSelectedDate pushes later model dates into it, and OnDateChanged sends the user's
 * choices back to the model. Android counts months from 0 and DateTime from 1, so every crossing
 * shifts the month by one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.Content;
using Android.Widget;
using Android.Runtime;
using Android.Graphics;
using Android.Views;

using Zenmerio.Calculator.Core.Graphics;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Debugging;
using InvalidationType = Zenmerio.Common.Graphics.InvalidationType;

using Splat;

namespace Zenmerio.Calculator.Droid
{
	public class AndroidDatePicker : DatePicker, INativelySizedNativeElement, INativeDatePickerElement, DatePicker.IOnDateChangedListener
	{
		/// <summary>
		/// The last date sent to the model, with Android's 0-based months. All three start at 0 and
		/// a picker year is never 0, so the first callback always differs and is forwarded.
		/// </summary>
		int _CacheYear;
		int _CacheMonth;
		int _CacheDay;

		public AndroidDatePicker(Context context, IDatePickerElement element) : base (context) {
			_DatePickerElement = element;
			CalendarViewShown = false;
			var date = element.GetSelectedDate ();
			var year = date.Year;
			// Android months run from 0 to 11, so month 3 becomes 2. Init also registers this
			// object as the date-change listener.
			var month = date.Month - 1;
			var day = date.Day;
			Init (year, month, day, this);
		}

		public AndroidDatePicker(Context context) : base (context) {
		}

		public AndroidDatePicker(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) {
		}

		public AndroidDatePicker(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
		}

		public AndroidDatePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
		}

		IDatePickerElement _DatePickerElement {
			get;
			set;
		}

		public InvalidationType PendingInvalidations {
			get;
			set;
		}

		/// <summary>
		/// Accepts every invalidation type and does nothing with it.
		/// </summary>
		public void Invalidate(InvalidationType type) {
		}

		public void SetSelectedDate(DateTime date, bool animated) {
			var year = date.Year;
			var month = date.Month - 1;
			var day = date.Day;
			UpdateDate (year, month, day);
		}

		public string ToShortString ()
		{
			return this.ToAndroidShortString ();
		}

		public IEnumerable<object> GetTreeDescriptionChildren ()
		{
			return this.GetAndroidChildren ();
		}

		public bool RequiresMainThreadForTreeDescription ()
		{
			return false;
		}

		/// <summary>
		/// Always makes a new picker bound to the model and appends it to the parent.
		/// </summary>
		public static AndroidDatePicker GetOrCreate(ViewGroup parent, IDatePickerElement model) {
			var view = new AndroidDatePicker (parent.Context, model);
			parent.AddView (view);
			return view;
		}

		SizeF INativelySizedNativeElement.GetNativeSize() {
			return this.GetNativeSize ();
		}

		protected override void OnDetachedFromWindow ()
		{
			// The model is disconnected before the base detach runs.
			this.AndroidDisconnectModel ();
			base.OnDetachedFromWindow ();
		}

		public RectangleF GetArranged ()
		{
			return this.GetAndroidArranged ();
		}

		public IEnumerable<INativeElement> GetNativeElementChildren ()
		{
			return new List<INativeElement> ();
		}

		public IElement GetModel ()
		{
			var m = _DatePickerElement;
			return m;
		}

		public void ClearModel() {
			_DatePickerElement = null;
		}

		public void UpdateVisibilityFromModel ()
		{
		}

		public void UpdateLayoutFromModel ()
		{
			this.UpdateLayoutParamsFromModel ();
		}

		public void OnDateChanged (DatePicker view, int year, int monthOfYear, int dayOfMonth)
		{
			var yearChanged = year != _CacheYear;
			var monthChanged = monthOfYear != _CacheMonth;
			var dayChanged = dayOfMonth != _CacheDay;
			// A callback that repeats the cached date is dropped. A new date updates the cache
			// first and then reaches the model, with the month moved back to 1-based: month 0, day
			// 31 becomes month 1, day 31.
			if (yearChanged || dayChanged || monthChanged) {
				_CacheYear = year;
				_CacheMonth = monthOfYear;
				_CacheDay = dayOfMonth;
				var date = new DateTime (year, monthOfYear + 1, dayOfMonth);
				var element = _DatePickerElement;
				element.SetSelectedDate (date);
			}
		}
	}
}

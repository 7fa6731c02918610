/*
 * Adapts the platform text field to a text-input model. The model-bound constructor copies font,
 * input type, text, background colour and placeholder from the model, and attaches listeners for
 * keyboard actions and clicks. An edit ends when the field loses focus, on Back key up, or on a
 * keyboard action. EditingWillEnd then hands the typed text to the model and shows whatever text
 * the model keeps. Model must be set before UpdateFromModel or the text methods run, as they read
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Droid
{
	public class AndroidEditText : EditText, INativelySizedNativeElement, INativeTextInput, View.IOnClickListener
	{   
		public AndroidEditText(Context context) : base (context) {
		}

		public AndroidEditText(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) {
		}

		public AndroidEditText(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) {
		}

		public AndroidEditText(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
		}

		AndroidEditText(Context context, ITextInputElement model) : base(context) {
			Model = model;
			// A signed decimal type is set first; UpdateFromModel below replaces it with the
			// model's own type.
			var inputTypes = InputTypes.ClassNumber | InputTypes.NumberFlagSigned | InputTypes.NumberFlagDecimal;
			SetRawInputType (inputTypes);
			InputType = inputTypes;
			UpdateFromModel ();

			SetOnEditorActionListener (new AndroidDoneKeypressListener());
			SetOnClickListener (this);
		}

		/// <summary>
		/// Non-negative integers get plain digits, integers add a sign, decimals add a decimal
		/// point, and text turns suggestions off; any other value throws.
		/// </summary>
		public static Android.Text.InputTypes GetInputType(TextInputType inputType) {
			switch (inputType) {
			case TextInputType.NonnegativeInteger:
				return InputTypes.ClassNumber;
			case TextInputType.Integer:
				return InputTypes.ClassNumber | InputTypes.NumberFlagSigned;
			case TextInputType.Decimal:
				return InputTypes.ClassNumber | InputTypes.NumberFlagSigned | InputTypes.NumberFlagDecimal;
			case TextInputType.Text:
				return InputTypes.ClassText | InputTypes.TextFlagNoSuggestions;
			default:
				throw new NotImplementedException();
			}
		}

		public void OnClick (View v)
		{
			this.SetCursorVisible (true);
		}

		public void UpdateFontFromModel() {
			var font = Model.GetFont ();
			var size = font.GetPointSize ();
			// The font's point size is taken as raw pixels, so Android applies no density scaling:
			// 44.1 is drawn at 44.1 pixels.
			this.SetTextSize (Android.Util.ComplexUnitType.Px, size);
		}

        public RectangleF GetArranged()
        {
            return this.GetAndroidArranged();
        }

		public ITextInputElement Model {
			get ;
			set ;
		}

		public void ClearModel() {
			Model = null;
		}

		public void UpdateInputTypeFromModel() {
			var inputType = Model.GetTextInputType ();
			var inputTypes = GetInputType (inputType);

			SetRawInputType (inputTypes);
			InputType = inputTypes;
		}

		protected override void OnDetachedFromWindow ()
		{
			this.AndroidDisconnectModel ();
			base.OnDetachedFromWindow ();
		}

		public InvalidationType PendingInvalidations {
			get ;
			set ;
		}

		protected override void OnFocusChanged (bool gainFocus, Android.Views.FocusSearchDirection direction, Android.Graphics.Rect previouslyFocusedRect)
		{
			base.OnFocusChanged (gainFocus, direction, previouslyFocusedRect);
			// Leaving the field commits its text but leaves the keyboard as it is; gaining focus
			// shows the cursor again.
			if (!gainFocus) {
				EditingWillEnd (false);
			} else {
				this.SetCursorVisible (true);
			}
		}

		SizeF INativelySizedNativeElement.GetNativeSize() {
			return this.GetNativeSize ();
		}

		/// <summary>
		/// The field is then overwritten with the model's text, so it shows what the model made of
		/// the input; the model's answer is returned.
		/// </summary>
		public bool InputCompletedWithText(string text) {
			var val = Model.InputCompletedWithText (text);
			GetTextFromModel ();
			return val;
		}

		public void GetTextFromModel() {
			var modelText = Model.GetText ();
			// Assigning only on a difference avoids resetting the text, and with it the cursor,
			// when nothing changed.
			if (this.Text != modelText) {
				this.Text = modelText;
			}
		}

		public void UpdateFromModel() {
			UpdateFontFromModel ();
			UpdateInputTypeFromModel ();
			GetTextFromModel ();
			this.UpdateBackgroundColorFromModel ();
			var placeholder = Model.GetPlaceholder ();
			Hint = placeholder;
		}

		void IInvalidate.Invalidate(InvalidationType type){
			this.PostMainThreadInvalidate (type);
		}

		/// <summary>
		/// Back key up commits the text. The key then passes on, so an open keyboard closes itself
		/// and a hidden keyboard lets the key navigate back.
		/// </summary>
		public override bool OnKeyPreIme (Keycode keyCode, KeyEvent e)
		{
			if (e.Action == KeyEventActions.Up) {
				if (keyCode == Keycode.Back) {
					EditingWillEnd (false);
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Static, so one guard covers every field: a commit that leads back into EditingWillEnd,
		/// in this field or another, returns at once instead of committing twice.
		/// </summary>
		static bool _EditingWillEndInProgress { get; set; }
		public void EditingWillEnd(bool forceHideKeyboard) {
			if (!_EditingWillEndInProgress) {
				_EditingWillEndInProgress = true;
				var thisText = this.Text;
				InputCompletedWithText (thisText);
				if (forceHideKeyboard) {
					this.ForceHideKeyboard ();
				}
				// The parameterless platform Invalidate, which schedules a redraw of this view.
				Invalidate ();
				_EditingWillEndInProgress = false;
			}
		}

		public static AndroidEditText GetOrCreate(ViewGroup parent, ITextInputElement model) {
			var context = parent.Context;
			var view = new AndroidEditText(context, model);
			parent.AddView (view);
			return view;
		}

		public IEnumerable<INativeElement> GetNativeElementChildren ()
		{
			return new List<INativeElement> ();
		}

		public IElement GetModel ()
		{
			var m = Model;
			return m;
		}

		public void UpdateLayoutFromModel ()
		{
			this.UpdateLayoutParamsFromModel ();
		}

		public void UpdateVisibilityFromModel ()
		{
			this.SetVisibilityFromModel ();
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
	}
}

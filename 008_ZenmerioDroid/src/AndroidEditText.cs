/*
 * Wraps an Android EditText around a shared text-input model. The private constructor sets a
 * default numeric input type, then pulls font, input type, text, background and placeholder from
 * the model, and attaches the Done-key and click listeners. When focus is lost or Back is
 * released, EditingWillEnd passes the typed text to the model's InputCompletedWithText and then
 * copies the model's text back into the field, so the model can rewrite what was entered. A static
 * flag stops that commit path from re-entering itself, and detaching from the window disconnects
 * the model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Native = Zenmerio.Common.Graphics.Native;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Droid
{
	public class AndroidEditText : EditText, Native.INativelySizedNativeElement, INativeTextInput, View.IOnClickListener
	{
		/// <summary>
		/// Maps the model's input kind to Android flags, with each wider kind adding a flag. For
		/// example, Decimal is ClassNumber plus signed plus decimal. Any kind not listed throws
		/// BreakingException.
		/// </summary>
		public static InputTypes GetInputType(TextInputType inputType)
		{
			switch ( inputType )
			{
				case TextInputType.PositiveInteger:
					return InputTypes.ClassNumber;
				case TextInputType.Integer:
					return InputTypes.ClassNumber | InputTypes.NumberFlagSigned;
				case TextInputType.Decimal:
					return InputTypes.ClassNumber | InputTypes.NumberFlagSigned | InputTypes.NumberFlagDecimal;
				case TextInputType.Text:
					return InputTypes.ClassText | InputTypes.TextFlagNoSuggestions;
			}
			
			throw new BreakingException();
		}
		
		public void OnClick( View v )
		{
			SetCursorVisible( true );
		}
		
		public void UpdateFontFromModel()
		{
			var textInput = Model;
			
			if ( textInput != null )
			{
				var commonFont = textInput.GetFont();
				var pointSize = commonFont.GetPointSize();
				
				// The model's point size is applied as raw pixels, so Android does no density
				// scaling on it.
				SetTextSize( ComplexUnitType.Px, pointSize );
			}
		}
		
		public RectangleF GetArranged() => this.GetAndroidArranged();
		
		private ITextInputElement _Model { get; set; }
		public ITextInputElement Model
		{
			get { return _Model; }
			set
			{
				if ( _Model != value )
				{
					_Model = value;
				}
			}
		}
		
		public void ClearModel()
		{
			Model = null;
		}
		
		public void UpdateInputTypeFromModel()
		{
			var model = this.GetNonNullModel() as ITextInputElement;
			
			if ( model is ITextInput textInput )
			{
				var textInputType = textInput.GetTextInputType();
				var inputType = GetInputType( textInputType );
				
				// Both methods need to be called to display password text correctly
				SetRawInputType( inputType );
				this.InputType = inputType;
			}
		}
		
		protected override void OnDetachedFromWindow()
		{
			this.DisconnectModel();
			
			base.OnDetachedFromWindow();
		}
		
		//
		// INativeInvalidate
		//
		public InvalidationType PendingInvalidations { get; set; }
		
		//
		// Android view methods
		//
		protected override void OnFocusChanged( bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect )
		{
			base.OnFocusChanged( gainFocus, direction, previouslyFocusedRect );
		
			if ( !gainFocus )
			{
				// Losing focus commits the text but leaves the keyboard as it is.
				EditingWillEnd( forceHideKeyboard: false );
			}
			else
			{
				SetCursorVisible( true );
			}
		}
		
		//
		// INativelySizedNativeElement
		//
		SizeF Native.INativelySizedNativeElement.GetNativeSize()
		{
			// Height comes from the native measurement and only the width is replaced. For
			// example, text-for-width measuring 120 px plus 8 px of padding on each side gives a
			// width of 136.
			var size = this.GetNativeSize();
			// The width is the model's text for width's, not the text shown when measured.
			size.Width = new Paint { TextSize = TextSize }.MeasureText( Model.GetTextForWidth() ) + PaddingLeft + PaddingRight;
			return size;
		}
		
		/// <summary>
		/// Returns true if normal input processing for a Done keypress should be suppressed.
		/// </summary>
		/// <param name="text">Text.</param>
		public bool InputCompletedWithText( string text )
		{
			// The model is cast to INativeTextInput, and its InputCompletedWithText decides
			// whether Done is suppressed. The model's text is then read back so any change the
			// model made shows in the field.
			var model = this.GetNonNullModel() as ITextInputElement;
			var suppressDone = ( (INativeTextInput)model ).InputCompletedWithText( text );
			
			GetTextFromModel();
			
			return suppressDone;
		}
		
		public void GetTextFromModel()
		{
			var textInput = Model;
			
			if ( textInput != null )
			{
				var newText = textInput.GetText();
				
				//	The text may be assigned repeatedly to the same control
				if ( Text != newText )
				{
					Text = newText;
				}
			}
		}
		
		public void UpdateFromModel()
		{
			UpdateFontFromModel();
			
			UpdateInputTypeFromModel();
			
			GetTextFromModel();
			
			this.UpdateBackgroundColorFromModel();

			// This cast assumes the model is an ITextInput. Its placeholder becomes the Android
			// hint.
			var textInput = (ITextInput)Model;
			var placeholder = textInput.GetPlaceholder();
			
			Hint = placeholder;
		}
		
		//
		// INativeInvalidate
		//
		#region INativeInvalidate
		
		void IInvalidate.Invalidate( InvalidationType type )
		{
			this.PostMainThreadInvalidate( type );
		}
		#endregion INativeInvalidate

		public override bool OnKeyPreIme( Keycode keyCode, KeyEvent e )
		{
			var action = e.Action;
		
			// Back commits the text and then passes on, so an open keyboard closes itself and a
			// hidden keyboard lets the key navigate back.
			if ( keyCode == Keycode.Back && action == KeyEventActions.Up )
			{
				EditingWillEnd( forceHideKeyboard: false )
					;
				return false;
			}
			
			// Every other key, and Back on key-down, goes on to normal handling.
			return false;
		}
		
		/// <summary>
		/// Because the flag is static, one guard is shared by every instance. While any field is
		/// inside EditingWillEnd, a nested call from any field returns at once without committing.
		/// </summary>
		private static bool _EditingWillEndInProgress { get; set; }
		public void EditingWillEnd( bool forceHideKeyboard )
		{
			if ( !_EditingWillEndInProgress )
			{
				_EditingWillEndInProgress = true;
				
				// base.Text is the text as the user typed it, read before the model's text is
				// copied back.
				var text = base.Text;
			
				InputCompletedWithText( text );
				
				if ( forceHideKeyboard )
				{
					this.ForceHideKeyboard();
				}
				
				Invalidate();
				
				_EditingWillEndInProgress = false;
			}
		}

		public AndroidEditText( Context context ) : base( context ) { }
		public AndroidEditText( IntPtr javaReference, JniHandleOwnership transfer ) : base( javaReference, transfer ) { }
		public AndroidEditText( Context context, IAttributeSet attrs ) : base( context, attrs ) { }
		public AndroidEditText( Context context, IAttributeSet attrs, int defStyle ) : base( context, attrs, defStyle ) { }
		
		private AndroidEditText( Context context, ITextInputElement model ) : base( context )
		{
			Model = model;
			
			// The field starts as signed decimal. UpdateFromModel then replaces this with the
			// model's own type when the model is an ITextInput.
			InputTypes inputType = InputTypes.ClassNumber | InputTypes.NumberFlagSigned | InputTypes.NumberFlagDecimal;

			// SetRawInputType may crash even if this method properly limits its call to currently allowable types
			// but the app doesn't crash at this point
			SetRawInputType( inputType );
			
			this.InputType = inputType;
			
			UpdateFromModel();
			
			// The Done-key and click listeners are attached only after the model's state has been
			// applied.
			SetOnEditorActionListener( new AndroidDoneKeypressListener() );
			
			SetOnClickListener( this );
		}
		
		/// <summary>
		/// Creates a new field on every call and appends it to the parent.
		/// </summary>
		public static AndroidEditText GetOrCreate( ViewGroup parent, ITextInputElement model )
		{
			var context = parent.Context;
			var view = new AndroidEditText( context, model );
			
			parent.AddView( view );
		
			return view;
		}
		
		/// <summary>
		/// A text field has no native children.
		/// </summary>
		public IEnumerable<Native.INativeElement> GetNativeElementChildren() => new List<Native.INativeElement>();
		public IElement GetModel() => this.Model as IElement;
		
		public void UpdateLayoutFromModel()
		{
			this.UpdateLayoutParamsFromModel();
		}
		
		public void UpdateVisibilityFromModel()
		{
			this.SetVisibilityFromModel();
		}
		
		public string ToShortString() => this.ToAndroidShortString();
		
		public IEnumerable<object> GetTreeDescriptionChildren() => this.GetAndroidChildren();
		
		public bool RequiresMainThreadForTreeDescription() => false;
	}
}

/*
 * Shows a web element's HTML in an Android WebView and passes soft-keyboard input to a core
 * keyboard handler. The view loads its page once, in the constructor, from the model's HTML and
 * base URL. Layout and visibility updates come from the model, while invalidation does nothing.
 * TextInputConnection forwards committed text and Delete key-downs to its handler.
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
using Android.Webkit;
using Android.Widget;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Droid
{
	public class AndroidWebView : Android.Webkit.WebView, IAndroidWebElement, Native.INativeWebElement
	{
		public IWebElement WebElement { get; set; }
		
		 public IWebElement GetWebElement()
		 {
			return WebElement;
		}
		
		public void ClearModel()
		{
		}
	
		protected override void OnDetachedFromWindow()
		{
			base.OnDetachedFromWindow();
		}
		
		public AndroidWebView( Context context, IWebElement element ) : base( context )
		{
			WebElement = element;
			
			var settings = Settings;
			settings.AllowContentAccess = true;
			settings.AllowFileAccess = true;
			// Content and file access are on, but scripts in pages loaded from file URLs cannot
			// read other file URLs or reach any other origin.
			settings.AllowFileAccessFromFileURLs = false;
			settings.AllowUniversalAccessFromFileURLs = false;
			settings.JavaScriptCanOpenWindowsAutomatically = true;
			settings.LoadsImagesAutomatically = true;
			settings.JavaScriptEnabled = true;
			// Cached resources are used even when expired, and the network is used only when
			// nothing is cached.
			settings.CacheMode = CacheModes.CacheElseNetwork;
			
			var html = this.GetHtmlFromModel();
			var baseUrlString = element.GetBaseUrlString();
			
			// The HTML string is loaded with the base URL resolving its relative links. The null
			// last argument gives no history URL.
			this.LoadDataWithBaseURL( baseUrlString, html, "text/html", "UTF-8", null );
		}
		
		public static AndroidWebView GetOrCreate( ViewGroup parent, IWebElement model )
		{
			// Creates a new view on every call and appends it to the parent.
			var view = new AndroidWebView( parent.Context, model );
			parent.AddView( view );
			return view;
		}
		public IEnumerable<Native.INativeElement> GetNativeElementChildren() => new List<Native.INativeElement>();
		public IElement GetModel() => this.WebElement;
		public RectangleF GetArranged() => this.GetAndroidArranged();
		
		//
		// INativeInvalidate
		//
		void IInvalidate.Invalidate( InvalidationType type )
		{
			// No-op.
		}
		
		public InvalidationType PendingInvalidations { get; set; }

		//
		// INativeElement
		//
		public void UpdateVisibilityFromModel() => this.SetVisibilityFromModel();
		public void UpdateLayoutFromModel() => this.UpdateLayoutParamsFromModel();
		public string ToShortString() => this.ToAndroidShortString();
		public IEnumerable<object> GetTreeDescriptionChildren() => this.GetAndroidChildren();
		public bool RequiresMainThreadForTreeDescription() => false;
	}

	public class TextInputConnection : Android.Views.InputMethods.BaseInputConnection
	{
		public IExternalKeyboard CoreHandler { get; set; }
		public TextInputConnection(IntPtr javaReference, JniHandleOwnership transfer) : base( javaReference, transfer ) { }

		public TextInputConnection( View view, bool fullEditor, IExternalKeyboard coreHandler ) : base( view, fullEditor )
		{
			CoreHandler = coreHandler;
		}
		
		public override bool SendKeyEvent(KeyEvent e)
		{
			var keyCode = e.KeyCode;
			
			// Delete is reported to the core handler on key-down and then still passed to the base connection.
			if ( keyCode == Keycode.Del && e.Action == KeyEventActions.Down )
			{
				SendDeleteKeypress();
			}
		
			return base.SendKeyEvent(e);
		}
		
		private void SendDeleteKeypress()
		{
			var coreHandler = CoreHandler;
			coreHandler.HandleExternalKeypress( ExternalKeys.Delete, null );
		}
		
		public override bool CommitText(Java.Lang.ICharSequence javaText, int newCursorPosition)
		{
			// The text is committed to the editor first, so the return value reflects only the
			// base commit. The same string then goes to the handler.
			bool commitText = base.CommitText( javaText, newCursorPosition );
			
			var text = javaText.ToString();
			var handler = CoreHandler;
			handler.HandleExternalKeypress( text, null );
			
			return commitText;
		}
		
		public override bool DeleteSurroundingText(int beforeLength, int afterLength)
		{
			// Reports success without calling the base, so the editor's surrounding text is never
			// deleted through this path. Delete key events are reported through SendKeyEvent
			// instead.
			return true;
		}
		
		public override bool PerformEditorAction(ImeAction actionCode)
		{
			// Returning false reports editor actions such as Done as not handled by this
			// connection.
			return false;
		}
	}
}

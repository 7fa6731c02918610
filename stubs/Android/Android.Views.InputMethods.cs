// Stand-in for Android.Views.InputMethods: the soft keyboard (InputMethodManager keeps whether it is
// shown and for which view) and the input connection an editor hands the keyboard.
using System;
using Android.Views;

namespace Android.Views.InputMethods
{
	public enum ImeAction
	{
		Unspecified = 0,
		None = 1,
		Go = 2,
		Search = 3,
		Send = 4,
		Next = 5,
		Done = 6,
		Previous = 7,
	}

	[Flags]
	public enum ShowFlags
	{
		None = 0,
		Implicit = 1,
		Forced = 2,
	}

	[Flags]
	public enum HideSoftInputFlags
	{
		None = 0,
		ImplicitOnly = 1,
		NotAlways = 2,
	}

	public class EditorInfo : Java.Lang.Object
	{
		public Android.Text.InputTypes InputType { get; set; }
		public ImeAction ImeOptions { get; set; }
	}

	public interface IInputConnection
	{
		bool CommitText (Java.Lang.ICharSequence text, int newCursorPosition);
		bool DeleteSurroundingText (int beforeLength, int afterLength);
		bool PerformEditorAction (ImeAction actionCode);
		bool SendKeyEvent (KeyEvent e);
	}

	/// <summary>The plain input connection: it keeps the text committed to it and answers true.</summary>
	public class BaseInputConnection : Java.Lang.Object, IInputConnection
	{
		public BaseInputConnection (View targetView, bool fullEditor)
		{
			TargetView = targetView;
			FullEditor = fullEditor;
		}

		protected BaseInputConnection (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public View TargetView { get; }
		public bool FullEditor { get; }
		public System.Text.StringBuilder Editable { get; } = new System.Text.StringBuilder ();

		public virtual bool CommitText (Java.Lang.ICharSequence text, int newCursorPosition)
		{
			Editable.Append (text?.ToString ());
			return true;
		}

		public virtual bool DeleteSurroundingText (int beforeLength, int afterLength)
		{
			int n = Math.Min (beforeLength, Editable.Length);
			Editable.Remove (Editable.Length - n, n);
			return true;
		}

		public virtual bool PerformEditorAction (ImeAction actionCode)
		{
			var down = new KeyEvent (KeyEventActions.Down, Keycode.Enter);
			return SendKeyEvent (down);
		}

		public virtual bool SendKeyEvent (KeyEvent e) => true;
	}

	/// <summary>The soft keyboard: shown for a view, hidden for a window; its keys go through the input connection the view made.</summary>
	public class InputMethodManager : Java.Lang.Object
	{
		public View ServedView { get; private set; }
		public bool IsSoftInputShown => ServedView != null;

		/// <summary>The served view's input connection and what it said of itself (its EditorInfo).</summary>
		public IInputConnection Connection { get; private set; }
		public EditorInfo EditorInfo { get; private set; }

		/// <summary>Shows the keyboard for the focused view (asking it for its input connection); any other view is refused.</summary>
		public bool ShowSoftInput (View view, ShowFlags flags)
		{
			if (view == null || !view.IsFocused)
				return false;
			if (ServedView != view) {
				EditorInfo = new EditorInfo ();
				Connection = view.OnCreateInputConnection (EditorInfo);
			}
			ServedView = view;
			return true;
		}

		public bool HideSoftInputFromWindow (Android.OS.IBinder windowToken, HideSoftInputFlags flags)
		{
			if (ServedView == null || windowToken == null || ServedView.WindowToken != windowToken)
				return false;
			ServedView = null;
			Connection = null;
			return true;
		}

		/// <summary>The keyboard's keys: the text is committed through the connection, as a soft keyboard sends it.</summary>
		public bool CommitText (string text) => Connection != null && Connection.CommitText (new Java.Lang.String (text), 1);

		/// <summary>The keyboard's action key: the action the editor asked for, Done when it asked for none.</summary>
		public bool PerformEditorAction ()
		{
			var action = EditorInfo == null ? ImeAction.Unspecified : (ImeAction)((int)EditorInfo.ImeOptions & 0xff);
			if (action == ImeAction.Unspecified || action == ImeAction.None)
				action = ImeAction.Done;
			return Connection != null && Connection.PerformEditorAction (action);
		}
	}
}

// Stand-in for Android.App.AlertDialog: a window above the activity holding a title, a message and
// up to two buttons, each calling its listener (or a popup menu's items, one button each). Showing dialogs
// are listed (top last) for the system.
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public class AlertDialog : Java.Lang.Object, IDialogInterface
	{
		public const int ButtonPositive = -1;
		public const int ButtonNegative = -2;

		/// <summary>The dialogs on the screen, the topmost last.</summary>
		public static List<AlertDialog> Showing { get; } = new List<AlertDialog> ();

		readonly LinearLayout _Content;

		AlertDialog (Context context, string title, string message, (string text, IDialogInterfaceOnClickListener listener, int which) [] buttons)
		{
			_Content = new LinearLayout (context) { Orientation = Orientation.Vertical };
			if (title != null)
				_Content.AddView (new TextView (context) { Text = title });
			if (message != null) {
				var scroll = new ScrollView (context);
				scroll.AddView (new TextView (context) { Text = message });
				_Content.AddView (scroll, new LinearLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, 1f));
			}
			foreach (var (text, listener, which) in buttons) {
				if (text == null)
					continue;
				var button = new Button (context) { Text = text };
				button.Click += (s, e) => {
					listener?.OnClick (this, which);
					Dismiss ();
				};
				_Content.AddView (button);
			}
		}

		/// <summary>A window of buttons, one per menu item (PopupMenu's); each calls its action.</summary>
		internal AlertDialog (Context context, IEnumerable<(string text, System.Action click)> items)
		{
			_Content = new LinearLayout (context) { Orientation = Orientation.Vertical };
			foreach (var (text, click) in items) {
				var button = new Button (context) { Text = text };
				button.Click += (s, e) => click ();
				_Content.AddView (button);
			}
		}

		/// <summary>The dialog's window, while it is showing.</summary>
		public ViewRootImpl WindowRoot { get; private set; }

		public void Show ()
		{
			if (WindowRoot != null)
				return;
			var metrics = _Content.Context.Resources.DisplayMetrics;
			// The window holds the dialog as high as its content, at most the screen: a long message scrolls so the buttons stay on screen.
			var window = _Content.Parent as FrameLayout;
			if (window == null) {
				window = new FrameLayout (_Content.Context);
				window.AddView (_Content, new FrameLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
			}
			WindowRoot = new ViewRootImpl (window, metrics.WidthPixels, metrics.HeightPixels);
			Showing.Add (this);
		}

		public void Dismiss ()
		{
			if (WindowRoot == null)
				return;
			WindowRoot.Detach ();
			WindowRoot = null;
			Showing.Remove (this);
		}

		public class Builder : Java.Lang.Object
		{
			readonly Context _Context;
			string _Title, _Message, _Positive, _Negative;
			IDialogInterfaceOnClickListener _PositiveListener, _NegativeListener;

			public Builder (Context context) { _Context = context; }

			public Builder SetTitle (string title) { _Title = title; return this; }
			public Builder SetMessage (string message) { _Message = message; return this; }
			public Builder SetPositiveButton (string text, IDialogInterfaceOnClickListener listener) { _Positive = text; _PositiveListener = listener; return this; }
			public Builder SetNegativeButton (string text, IDialogInterfaceOnClickListener listener) { _Negative = text; _NegativeListener = listener; return this; }

			public AlertDialog Create () => new AlertDialog (_Context, _Title, _Message, new [] {
				(_Positive, _PositiveListener, ButtonPositive), (_Negative, _NegativeListener, ButtonNegative) });

			public AlertDialog Show ()
			{
				var dialog = Create ();
				dialog.Show ();
				return dialog;
			}
		}
	}
}

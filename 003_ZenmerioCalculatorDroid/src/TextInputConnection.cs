/*
 * Forwards soft keyboard input to a core keypress handler. A delete key press and each piece of
 * committed text are passed on, while the base connection still receives the same events.
 */
using System;

using Android.Views;
using Android.Views.InputMethods;
using Android.Content;
using Android.Runtime;

namespace Zenmerio.Calculator.Droid
{
	public class TextInputConnection : Android.Views.InputMethods.BaseInputConnection
	{
		#region Construct
		
		/// <summary>
		/// This constructor leaves CoreHandler unset, so it must be assigned before any key or text
		/// arrives.
		/// </summary>
		public TextInputConnection(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

        public TextInputConnection(View view, bool fullEditor, Zenmerio.Common.SystemKeyboard.IHandleSystemKeypress coreHandler)
            : base(view, fullEditor)
        {
            this.CoreHandler = coreHandler;
        }
		
		#endregion

		public Zenmerio.Common.SystemKeyboard.IHandleSystemKeypress CoreHandler { get; set; }

        public override bool SendKeyEvent(KeyEvent e)
		{
			var ke = e.KeyCode;
            // Only the key-down event is forwarded, so one press and release deletes once.
            if (ke == Keycode.Del && e.Action == KeyEventActions.Down)
            {
                SendDeleteKeypress();
            }
			var result = base.SendKeyEvent(e);
			return result;
		}

		#region Key Up Down

		void SendDeleteKeypress()
		{
			var ch = this.CoreHandler;
			ch.HandleSystemDeleteKeypress();
		}

		#endregion

		public override bool CommitText(global::Java.Lang.ICharSequence javaText, int newCursorPosition)
		{
			// The base commit runs first, and then the whole committed string is passed to the
			// handler.
			var result = base.CommitText(javaText, newCursorPosition);
			var text = javaText.ToString();
			this.InsertTextFromCharacters(text);
			return result;
		}

		void InsertTextFromCharacters(string text)
		{
			var ch = this.CoreHandler;
            ch.InsertTextFromSystemKeypress(text);
		}

		/// <summary>
		/// Reports success without calling the base, so deletions of surrounding text asked for by
		/// the keyboard change nothing here.
		/// </summary>
		public override bool DeleteSurroundingText(int beforeLength, int afterLength)
		{
			return true;
		}

		/// <summary>
		/// Returning false reports the editor action as not handled.
		/// </summary>
		public override bool PerformEditorAction(ImeAction actionCode)
		{
			return false;
		}
	}
}

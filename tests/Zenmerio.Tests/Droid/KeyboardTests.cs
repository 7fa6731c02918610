/*
 * Tests how the app's TextInputConnection hands system keyboard input to an IHandleSystemKeypress
 * handler, and that the activity's HideKeyboard extension takes away both focus and the soft
 * keyboard. A recording handler keeps each text and delete in order, so each test can compare the
 * whole sequence.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Xunit;
using Zenmerio.Calculator.Droid;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Droid;

namespace Zenmerio.Tests.Droid {
	[Collection("Android")]
	public class KeyboardTests {
		/// <summary>
		/// Committed text is stored as itself and each delete as "&lt;del&gt;", in arrival order.
		/// </summary>
		sealed class Keys : IHandleSystemKeypress {
			public readonly List<string> Seen = new List<string>();
			public void InsertTextFromSystemKeypress(string text) => Seen.Add(text);
			public void HandleSystemDeleteKeypress() => Seen.Add("<del>");
		}

		[Fact]
		public void SystemKeyboardTypingReachesTheHandler() {
			using (var host = new DroidHost()) {
				var keys = new Keys();
				var connection = new TextInputConnection(new View(host.Context), true, keys);
				connection.CommitText(new Java.Lang.String("2+"), 1);
				connection.SendKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Del));
				// Enter matches neither handler method, so the test expects it to add nothing.
				connection.SendKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Enter));
				Assert.Equal(new[] { "2+", "<del>" }, keys.Seen);
			}
		}

		/// <summary>A keyboard sends its delete key as a key down and a key up: one character goes.</summary>
		[Fact]
		public void DeleteKeyPressedOnceDeletesOnce() {
			using (var host = new DroidHost()) {
				var keys = new Keys();
				var connection = new TextInputConnection(new View(host.Context), true, keys);
				connection.SendKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Del));
				// The key up is sent after the key down, and the test expects no second "<del>"
				// from it.
				connection.SendKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Del));
				Assert.Equal(new[] { "<del>" }, keys.Seen);
			}
		}

		[Fact]
		public void HideKeyboardTakesFocusAndKeyboardAway() {
			using (var host = new DroidHost()) {
				var activity = host.LaunchActivity();
				var edit = new EditText(activity);
				activity.SetContentView(edit);
				Assert.True(edit.RequestFocus());
				var ime = (InputMethodManager)activity.GetSystemService(Android.Content.Context.InputMethodService);
				// The keyboard is shown first so that HideKeyboard has something to hide.
				Assert.True(ime.ShowSoftInput(edit, ShowFlags.Implicit));

				activity.HideKeyboard();

				Assert.False(edit.HasFocus);
				Assert.False(ime.IsSoftInputShown);
			}
		}
	}
}

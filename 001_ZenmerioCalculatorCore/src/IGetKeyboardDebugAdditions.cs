/*
 * Debug helpers that press a keyboard button by its exact text, either directly, in answer to a
 * notification sent by that keyboard, or queued onto the main thread.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core
{
	internal static class IGetKeyboardDebugAdditions
	{
		public static bool DebugPressKeyWithName(this IGetKeyboard getKeyboard, string keyName)
		{
			// Only the first button whose text matches is pressed, and true is returned at once.
			foreach (var button in getKeyboard.GetKeyboardButtons())
			{
				if (button.Text.Equals(keyName))
				{
					button.WasPressed();
					return true;
				}
			}
			return false;
		}

		public static void DebugKeypress(this KeyboardElement keyboard, Notification n)
		{
			// Notifications from other senders are ignored; the key name travels in the
			// notification's Info.
			if (n.Sender == keyboard)
			{
				var keyName = n.Info as string;
				keyboard.DebugPressKeyWithName(keyName);
			}
		}

		public static void RequestDebugKeypress(this KeyboardElement keyboard, string keyName)
		{
			WJOperatingSystem.Current.PerformOnMainThread(() =>
			{
				keyboard.DebugPressKeyWithName(keyName);
			}, keyboard, true);
		}
	}
}

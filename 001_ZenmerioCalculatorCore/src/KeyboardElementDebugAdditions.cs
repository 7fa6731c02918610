/*
 * Debug helpers that simulate key presses on a keyboard by matching button text. A press can be
 * made directly or requested through a notification posted on the main thread in debug builds.
 */
using System;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Notifications;

using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core
{
    public static class KeyboardElementDebugAdditions
    {
		/// <summary>
		/// Compares each button's text with the name exactly and presses only the first match.
		/// Returns false when no button matches.
		/// </summary>
		public static bool DebugPressKeyWithName (this KeyboardElement This, string keyName)
		{
			var buttons = This.Buttons;
			foreach (var button in buttons) {
				var text = button.Text;
				if (text.Equals (keyName)) {
					button.WasPressed ();
					return true;
				}
			}
			return false;
		}
		public static void DebugKeypress(this KeyboardElement keyboard, Notification n){
			var info = n.Info;
			var name = info as string;
			keyboard.DebugPressKeyWithName (name);
		}
		public static void RequestDebugKeypress(this KeyboardElement keyboard, string keyName){
			var nc = NotificationCenter.DefaultCenter;
			nc.PostOnMainThreadDebugOnly (NotificationKey.RequestDebugKeypress, keyboard, keyName);
		}
    }
}

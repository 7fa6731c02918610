/*
 * Turns the keyboard's Done, Next and Previous actions into the end of an edit on an
 * AndroidEditText; only Done also hides the keyboard.
 */
using Android.Widget;
using Android.Views.InputMethods;
using Android.Views;
using Android.Runtime;

using System;

using Zenmerio.Common.Graphics;
using Zenmerio.Droid;

namespace Zenmerio.Calculator.Droid
{
	public class AndroidDoneKeypressListener : Java.Lang.Object, TextView.IOnEditorActionListener
	{
		public AndroidDoneKeypressListener ()
		{
		}

		public bool OnEditorAction (TextView v, ImeAction actionId, KeyEvent e) {
			switch (actionId) {
			case ImeAction.Done:
			case ImeAction.Next:
			case ImeAction.Previous: {
					if (v is AndroidEditText) {
						var edit = v as AndroidEditText;
						var doneOrNext = actionId == ImeAction.Done;
						edit.EditingWillEnd (doneOrNext);
					}
					break;
				}
			}
			// Never consumes the action, so the platform's own handling, such as moving focus on
			// Next, still runs.
			return false;
		}

	}
}

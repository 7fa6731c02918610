/*
 * Wraps a C# callback as an Android dialog click listener. A press on a dialog button runs the
 * given action with the dialog and the pressed button's code.
 */
using System;

using Android.Content;


namespace Zenmerio.Calculator.Droid
{

    #region Alert Listener for DialogInterface buttons

    public class AlertListener : Java.Lang.Object, IDialogInterfaceOnClickListener
    {
        public AlertListener(Action<IDialogInterface, int> clickAction)
        {
            this.ClickAction = clickAction;
        }
        public void OnClick (IDialogInterface dialog, int which)
        {
            // The action is called without a check, so it must not be null.
            this.ClickAction(dialog, which);
        }
        Action<IDialogInterface, int> ClickAction { get; set; }
    }

    #endregion
}

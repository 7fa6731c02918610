using System;

using Android.App;
using Android.Content;
using Zenmerio.Common;



namespace Zenmerio.Droid
{
    public static class AndroidOSBuildAdditions
    {
        /// <summary>
        /// Returns the OS info lines, followed on a new line by "App Version: " and the version
        /// name for the current app type.
        /// </summary>
        public static string ToDebugString(Activity activity)
		{
			var appType = AppType.Current;
			var versionName = AppEnvironment.OperatingSystem.GetVersionName(appType, activity as IGetNativeObject);
			var big = $"{AppEnvironment.OperatingSystem.InfoStringWithNewlines()}\nApp Version: {versionName}";
			return big;

        }

	}
    /// <summary>
    /// AlertListener is required for the AlertDialog because the .ShowDialog method requires the OnClickListener to be a class.
    /// In iOS you can just pass it a handler. This class wraps the action we want to take, so we can use lambdas with the AlertDialog.
    /// I was surprised to find an OnClickListener delegate is not available, but once I located the source code, I ascertained the method
    /// to pass to it and was able to create this class.
    /// </summary>
    public class AlertListener : Java.Lang.Object, IDialogInterfaceOnClickListener
    {
        private Action<IDialogInterface, int> ClickAction { get; set; }

        public AlertListener(Action<IDialogInterface, int> clickAction)
        {
            ClickAction = clickAction;
        }

        /// <summary>
        /// `which` is the button or item index passed by the dialog. A null action given to the
        /// constructor only fails here, on the first click.
        /// </summary>
        public void OnClick(IDialogInterface dialog, int which)
        {
            var action = ClickAction;
            action(dialog, which);
        }
    }


}

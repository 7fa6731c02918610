namespace Zenmerio.Common.Notifications
{
	/// <summary>
	/// The app's notification center (NotificationCenter.DefaultCenter).
	/// </summary>
	public class WJNotificationCenter : NotificationCenter
	{
	}
}

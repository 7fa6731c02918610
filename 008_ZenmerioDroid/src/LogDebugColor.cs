namespace Zenmerio.Droid
{
	/// <summary>
	/// The colour indexes the Android layer logs with (CommonDebug.LogColored*).
	/// </summary>
	public static class LogDebugColor
	{
		/// <summary>
		/// Facts about the device and its software.
		/// </summary>
		public const int Software = 0;
	}
}

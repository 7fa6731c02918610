namespace Zenmerio.Common
{
	/// <summary>
	/// The load styles a request accepts, in order of preference.
	/// </summary>
	public static class BitmapLoadStyleArrays
	{
		/// <summary>
		/// Only a load that completes later; the caller never waits.
		/// </summary>
		public static BitmapLoadStyle[] AsyncOnly => new[] { BitmapLoadStyle.Asynchronous };

		/// <summary>
		/// A later load when the platform offers one, else a blocking one.
		/// </summary>
		public static BitmapLoadStyle[] PreferAsync => new[] { BitmapLoadStyle.Asynchronous, BitmapLoadStyle.Synchronous };
	}
}

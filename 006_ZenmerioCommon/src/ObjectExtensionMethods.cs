namespace Zenmerio.Common
{
	public static class ObjectExtensionMethods
	{
		public static bool IsNonNull(this object o)
		{
			return o != null;
		}

		/// <summary>
		/// Whether the object is there; a null stops at a breakpoint.
		/// </summary>
		public static bool ReturningNullCheck(this object o)
		{
			return Debugging.CommonDebug.ReturningNullCheck(o);
		}
	}
}

namespace Zenmerio.Common
{
	public static class ObjectExtensionMethods
	{
		public static bool IsNonNull(this object o)
		{
			return o != null;
		}
	}
}

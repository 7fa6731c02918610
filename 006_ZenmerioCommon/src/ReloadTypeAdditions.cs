namespace Zenmerio.Common
{
	public static class ReloadTypeAdditions
	{
		/// <summary>
		/// Every reload type except None invalidates, including values added later.
		/// </summary>
		public static bool ShouldInvalidateOnResume(this ReloadType type)
		{
			switch (type)
			{
				case ReloadType.None:
				return false;
				default:
				return true;
			}
		}
	}
}

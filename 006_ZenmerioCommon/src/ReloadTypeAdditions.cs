namespace Zenmerio.Common
{
	public static class ReloadTypeAdditions
	{
		/// <summary>
		/// Every reload type except NoReload invalidates, including values added later.
		/// </summary>
		public static bool ShouldInvalidateOnResume(this ReloadType type)
		{
			switch (type)
			{
				case ReloadType.NoReload:
				return false;
				default:
				return true;
			}
		}
	}
}

using Zenmerio.Common.Graphics.Tabs;

namespace Zenmerio.Calculator.Droid
{
	public static class TabAdditions
	{
		/// <summary>
		/// Returns the drawable resource ID for a tab type. Unmapped types return -1, which callers
		/// must check before loading.
		/// </summary>
		public static int AndroidResourceID(this TabType tabType)
		{
			switch (tabType)
			{
				case TabType.Calculator:
					return 2130837655;
				default:
					return -1;
			}
		}
	}
}

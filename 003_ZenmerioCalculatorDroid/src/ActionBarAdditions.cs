using System;
using Android.App;

namespace Zenmerio.Calculator.Droid
{
	public static class ActionBarAdditions
	{
		/// <summary>
		/// Method to select a tab by tag
		/// </summary>
		/// <param name="bar">ActionBar</param>
		/// <param name="tag">Tag used to return the tab (on Android can be any object most commonly a string)</param>
		/// <returns>Tab object if found or null if not</returns>
		public static ActionBar.Tab SelectTabWithTag(this ActionBar bar, string tag)
		{
			var tabCount = bar.TabCount;
			for (var i = 0; i < tabCount; i++)
			{
				var tab = bar.GetTabAt(i);

				var currentTag = tab.Tag?.ToString();
				if (currentTag != null && tag.Equals(currentTag))
				{
					bar.SelectTab(tab);
					return tab;
				}

			}

			return null;
		}
	}
}

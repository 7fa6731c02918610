/*
 * Holds small shared helpers: a letter-based name generator, a fixed-size test screen, and
 * extensions that reach a tabbed window's tab context and start async content loading for its
 * tabs.
 */
using System.Collections.Concurrent;
using System.Drawing;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Common
{
	public static class StringFactory
	{
		public static string CapitalizedNameForIndex(int index)
		{
			// The letter repeats once more with each pass through the alphabet: 0 gives "A", 25
			// "Z", 26 "AA" and 27 "BB". The index is expected to be zero or more.
			return new string((char)('A' + (index % 26)), 1 + (index / 26));
		}
	}

	public class TestScreen : Screen
	{
		/// <summary>
		/// Defaults to 750 by 1200 pixels, with a fixed 150 for ScreenInch.
		/// </summary>
		public TestScreen() : this(new Size(750, 1200))
		{
		}

		public override bool LikelyToHaveMultipleWindows
		{
			get
			{
				return false;
			}
		}

		public TestScreen(Size pixelSize)
		{
			PixelSizeStore = pixelSize;
		}

		public override float ScreenInch
		{
			get
			{
				return 150;
			}
		}

		public override bool IsTest()
		{
			return true;
		}

		public Size PixelSizeStore { get; set; }

		public override Size PixelSize
		{
			get
			{
				return PixelSizeStore;
			}
		}
	}

	public static class IGetTabbedWindowContextAdditions
	{
		public static TabContext GetTabContextViaWindow(this IGetTabbedWindowContext tabbedWindow)
		{
			return tabbedWindow.GetTabbedWindowContext().GetTabContext();
		}

		public static void LoadAllTabs(this IGetTabbedWindowContext getTabbed)
		{
			var tabbedWindow = getTabbed.GetTabbedWindowContext();
			foreach (Tab tab in tabbedWindow.GetTabContext().Tabs)
			{
				// Tabs whose root context is not an AsyncLoadingScreenContext are skipped.
				var asyncScreenContext = tab.GetRootContext(tabbedWindow) as AsyncLoadingScreenContext;
				if (asyncScreenContext != null)
				{
					asyncScreenContext.StartContentCreationTask();
				}
			}
		}
	}
}

/*
 * Tests the SelectTabWithTag extension on a tab-mode action bar: it selects and returns the tab
 * with the matching tag, and for an unknown tag it returns null and keeps the current selection.
 */
using Android.App;
using Xunit;
using Zenmerio.Calculator.Droid;

namespace Zenmerio.Tests.Droid {
	[Collection("Android")]
	public class ActionBarAdditionsTests {
		/// <summary>
		/// Each tab's text and tag are the same string.
		/// </summary>
		static ActionBar BarWithTabs(DroidHost host, params string[] tags) {
			var bar = host.LaunchActivity().ActionBar;
			bar.NavigationMode = ActionBarNavigationMode.Tabs;
			foreach (var tag in tags)
				bar.AddTab(bar.NewTab().SetText(tag).SetTag(tag));
			return bar;
		}

		[Fact]
		public void SelectTabWithTagSelectsTheTabRestored() {
			using (var host = new DroidHost()) {
				var bar = BarWithTabs(host, "Calculator", "Graph", "Table");
				var tab = bar.SelectTabWithTag("Graph");
				Assert.Same(bar.GetTabAt(1), tab);
				Assert.Same(tab, bar.SelectedTab);
			}
		}

		[Fact]
		public void SelectTabWithUnknownTagKeepsTheSelection() {
			using (var host = new DroidHost()) {
				var bar = BarWithTabs(host, "Calculator", "Graph");
				Assert.Null(bar.SelectTabWithTag("Settings"));
				Assert.Same(bar.GetTabAt(0), bar.SelectedTab);
			}
		}
	}
}

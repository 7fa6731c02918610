using System.Linq;
using Android.Widget;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Droid;
using Zenmerio.Common;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Start {
	/// <summary>
	/// A tab header (TabTitleLayout) shows its label by the global settings it reads, whether or not the
	/// window's own settings (SettingsState) have loaded when MainTabActivity makes it.
	/// </summary>
	[Collection("Android")]
	public class TabHeaderTests {
		[Fact]
		public void HeaderMadeBeforeTheWindowSettingsLoadShowsItsLabel() {
			using (var app = new CalculatorApp("com.zenmerio.trianglesolver")) {
				var tab = ((ITabbedWindowContext)app.Window).GetTabContext().Tabs.First();
				SettingsState.SettingsAreLoaded = false;
				try {
					var header = new TabTitleLayout(app.Activity, tab, 200);
					var labels = Enumerable.Range(0, header.ChildCount).Select(header.GetChildAt).OfType<TextView>();
					Assert.Contains(labels, l => l.Text == "Triangle Solver");
				} finally {
					SettingsState.SettingsAreLoaded = true;
				}
			}
		}
	}
}

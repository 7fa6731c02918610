using System.Linq;
using Xunit;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Reference {
	[Collection("Android")]
	public class ReferenceTabTests {
		[Fact]
		public void ReferenceTabOpensItsRootListingTheTopics() {
			using (var app = new CalculatorApp()) {
				var window = (ITabbedWindowContext)app.Window;
				var root = window.GetTabContext().Tabs.Single(t => t.DisplayString == "Reference").GetRootContext(window);
				// Choosing a tab resumes its root, which then shows its screen.
				root.OnResume();
				var screen = (ListOwningScreenContext)app.Show(root.GetCurrentScreenContext());
				// The list the screen shows, built from the built-in reference package.
				var rows = screen.CreateListViewModel().OfType<IGetText>().Select(r => r.GetText());
				Assert.Contains("Algebra", rows);
			}
		}
	}
}

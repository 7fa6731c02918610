/*
 * Checks that SelectionDrawable builds a state-list background that draws the first colour
 * normally and the second while the view is activated or selected.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Xunit;
using Zenmerio.Droid;

namespace Zenmerio.Tests.Droid {
	[Collection("Android")]
	public class SelectionDrawableTests {
		/// <summary>
		/// Reads the colour the state list draws now and converts it so it can be compared by ARGB
		/// value.
		/// </summary>
		static System.Drawing.Color Shown(View row) {
			var current = (ColorDrawable)((StateListDrawable)row.Background).Current;
			return System.Drawing.Color.FromArgb(current.Color.ToArgb());
		}

		[Fact]
		public void ListRowShowsTheSelectedColourOnlyWhileSelectedOrActivated() {
			using (var host = new DroidHost()) {
				var row = new View(host.Context);
				row.Background = StateListDrawableAdditions.SelectionDrawable(System.Drawing.Color.White, System.Drawing.Color.Orange);
				Assert.Equal(System.Drawing.Color.White.ToArgb(), Shown(row).ToArgb());
				row.Activated = true;
				Assert.Equal(System.Drawing.Color.Orange.ToArgb(), Shown(row).ToArgb());
				// Activation is cleared first so that the selected state is tested on its own.
				row.Activated = false;
				row.Selected = true;
				Assert.Equal(System.Drawing.Color.Orange.ToArgb(), Shown(row).ToArgb());
			}
		}
	}
}

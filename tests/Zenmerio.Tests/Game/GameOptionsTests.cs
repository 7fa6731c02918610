using System;
using System.Linq;
using Xunit;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Game {
	/// <summary>The guess my function game's options, as a user opens them.</summary>
	[Collection("Android")]
	public class GameOptionsTests {
		[Fact]
		public void FunctionLevelsDrawTheirSwitchesBesideTheirNames() {
			using (var app = new SystemProgram()) {
				var device = app.Phone;
				foreach (var step in new[] { "tab Equations", "tap Mode", "tap guess my function game", "tap Options", "tap Functions" }) {
					Assert.Null(device.Step(step));
					device.Step("wait 600");
				}
				var ops = device.Frame.Ops.ToList();
				var name = ops.Single(o => o.Text == "Level 0");
				var toggle = ops.First(o => o.Kind == Android.Graphics.DrawKind.NinePatch);
				// On the name's line, to its right, as a settings row's switch.
				Assert.True(toggle.Bounds.Left > name.Bounds.Right);
				Assert.True(Math.Abs(toggle.Bounds.CenterY() - name.Bounds.CenterY()) < 10);
			}
		}
	}
}

using System;
using System.Linq;
using Xunit;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Elements {
	/// <summary>
	/// Functions of two or more arguments from the func list, as a phone user fills them in: the row
	/// inserts the commas (the keypad has none) and the cursor keys reach each argument.
	/// </summary>
	[Collection("Android")]
	public class FunctionListInsertTests {
		[Fact]
		public void CombAndNormalCdfFromTheListAreFilledInAndEvaluated() {
			using (var app = new SystemProgram()) {
				var device = app.Phone;
				foreach (var step in new[] { "tap func", "wait 600", "tap Probability", "wait 600", "tap comb( , )", "wait 600",
						"tap 5", "tap →", "tap 2", "tap =", "tap =" })
					app.Step(step);
				Assert.Contains(device.Frame.Texts, t => t.Text == "10" && t.Bounds.Left > 900);
				// normalcdf(mean, standard deviation, x): the point is the last argument.
				foreach (var step in new[] { "tap func", "wait 600", "tap Probability", "wait 600", "tap normal", "wait 600",
						"tap normalcdf( , , x )", "wait 600", "tap 0", "tap →", "tap 1", "tap →", "tap →", "tap del", "tap 0", "tap =", "tap =" })
					app.Step(step);
				Assert.Contains(device.Frame.Texts, t => t.Text == "0.5");
			}
		}
	}
}

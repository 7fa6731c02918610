using System;
using System.IO;
using System.Linq;
using AndroidSystem;
using Xunit;

namespace Zenmerio.Tests.Elements {
	/// <summary>
	/// Functions of two or more arguments from the func list, as a phone user fills them in: the row
	/// inserts the commas (the keypad has none) and the cursor keys reach each argument.
	/// </summary>
	[Collection("Android")]
	public class FunctionListInsertTests {
		/// <summary>One command, then the screen drawn, as the system program prints it after each.</summary>
		static void Run(Device device, string step) {
			Assert.Null(device.Step(step));
			Assert.NotNull(device.Frame);
		}

		[Fact]
		public void CombAndNormalCdfFromTheListAreFilledInAndEvaluated() {
			var dataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-funclist-" + Guid.NewGuid().ToString("N"));
			try {
				var device = Device.Start("com.zenmerio.freegraphingcalculator", dataRoot);
				foreach (var step in new[] { "tap func", "wait 600", "tap Probability", "wait 600", "tap comb( , )", "wait 600",
						"tap 5", "tap →", "tap 2", "tap =", "tap =" })
					Run(device, step);
				Assert.Contains(device.Frame.Texts, t => t.Text == "10" && t.Bounds.Left > 900);
				// normalcdf(mean, standard deviation, x): the point is the last argument.
				foreach (var step in new[] { "tap func", "wait 600", "tap Probability", "wait 600", "tap normal", "wait 600",
						"tap normalcdf( , , x )", "wait 600", "tap 0", "tap →", "tap 1", "tap →", "tap →", "tap del", "tap 0", "tap =", "tap =" })
					Run(device, step);
				Assert.Contains(device.Frame.Texts, t => t.Text == "0.5");
				device.Quit();
			} finally {
				if (Directory.Exists(dataRoot))
					Directory.Delete(dataRoot, true);
			}
		}
	}
}

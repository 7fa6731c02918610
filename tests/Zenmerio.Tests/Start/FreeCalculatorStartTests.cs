using System;
using System.IO;
using System.Linq;
using AndroidSystem;
using Xunit;

namespace Zenmerio.Tests.Start {
	/// <summary>
	/// The start as README gives it: the program that plays the system starts the free calculator's
	/// package, and the first screen is the calculator tab with its keypad.
	/// </summary>
	[Collection("Android")]
	public class FreeCalculatorStartTests {
		[Fact]
		public void FreeCalculatorStartsToItsKeypadAndAdds() {
			var dataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-start-" + Guid.NewGuid().ToString("N"));
			try {
				var device = Device.Start("com.zenmerio.freegraphingcalculator", dataRoot);
				var texts = device.Frame.Texts.Select(t => t.Text).ToList();
				Assert.Contains("Calculator", texts);
				foreach (var key in new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "+", "=" })
					Assert.Contains(key, texts);

				var fivesBefore = texts.Count(t => t == "5");
				foreach (var step in new[] { "tap 2", "tap +", "tap 3", "tap =" })
					Assert.Null(device.Step(step));
				// The result 5 shows beside the keypad's own 5 key.
				Assert.True(device.Frame.Texts.Count(t => t.Text == "5") > fivesBefore);
				device.Quit();
			} finally {
				if (Directory.Exists(dataRoot))
					Directory.Delete(dataRoot, true);
			}
		}
	}
}

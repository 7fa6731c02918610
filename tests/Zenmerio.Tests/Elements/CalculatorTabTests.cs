using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common.Actions;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Tests.Contexts;
using K = Zenmerio.Calculator.Core.Keyboard;

namespace Zenmerio.Tests.Elements {
	/// <summary>The calculator tab as a user drives it: README's start command, gestures on its standard input.</summary>
	[Collection("Android")]
	public class CalculatorTabTests {
		/// <summary>Runs the system program on the data folder; answers each screen it printed, as its texts.</summary>
		static string[][] RunSystem(string dataFolder, string input) {
			var output = SystemProgram.Run(dataFolder, input);
			Assert.DoesNotContain("Crash Report", output);
			return output.Split("--- screen ---").Skip(1)
				.Select(s => s.Split('\n').Select(l => l.Split(" @ ")[0].Trim()).Where(l => l.Length > 0 && l != "---").ToArray()).ToArray();
		}

		[Fact]
		public void SyntaxErrorsShowTheParseErrorAndTheHistoryStaysAfterARestart() {
			var dataFolder = Directory.CreateTempSubdirectory().FullName;
			var screens = RunSystem(dataFolder, "tap 1\ntap +\ntap 1\ntap =\ntap 2\ntap +\ntap ×\ntap 3\ntap =\ntap 2\ntap +\ntap =\ntap √\ntap )\ntap =\nquit\n");
			Assert.Equal(3, screens.Last().Count(t => t == "Parse error!"));
			// The next start shows every row again, the good one with its answer.
			var again = RunSystem(dataFolder, "quit\n").Last();
			Assert.Equal(3, again.Count(t => t == "Parse error!"));
			foreach (var row in new[] { "2+*3", "2+", "sqrt()" })
				Assert.Contains(row, again);
			Assert.True(again.Count(t => t == "2") > 1);
		}

		[Fact]
		public void LongPressOnClrClearsAll() {
			var screens = RunSystem(Directory.CreateTempSubdirectory().FullName, "tap 7\ntap =\ntap 4\nlongtap clr\nquit\n");
			// Before: the 7 key, the row's input and its answer; the 4 in the expression.
			Assert.Equal(3, screens[3].Count(t => t == "7"));
			Assert.Equal(2, screens[3].Count(t => t == "4"));
			// After: only the keys are left (a short press would have kept the history).
			Assert.Equal(1, screens[4].Count(t => t == "7"));
			Assert.Equal(1, screens[4].Count(t => t == "4"));
		}

		/// <summary>
		/// The keypads of the calculator and equation screens, as the layout engine reads them at each width:
		/// every key is one the screens' binding table binds, and every keypad that enters expressions has
		/// the cursor keys (into a function's second argument); the calculus keypad has x.
		/// </summary>
		[Fact]
		public void KeypadKeysAreBoundAndExpressionKeypadsMoveTheCursor() {
			using (var app = new CalculatorApp()) {
				var calc = (CalculatorContext)app.RootOf("Calculator");
				var manager = (CalculatorActionManager)typeof(CalculatorContext).GetMethod("GetActionManager", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(calc, null);
				var groups = new KeyboardGroup[] { new K.Calculator(), new K.CalculatorCalculus(), new K.CalculatorMatrix(), new K.Constant(), new K.Equation(),
					new K.EquationPolar(), new K.EquationParametric(), new K.EquationXY(), new K.Inequality() };
				foreach (var group in groups)
					foreach (var width in new[] { KeyboardWidth.Thin, KeyboardWidth.Medium, KeyboardWidth.Wide }) {
						var keys = KeyboardLayoutEngine.GetKeyboard(group, DeviceDisplayMode.Portrait, width).Keys.Select(k => k.Name).ToList();
						Assert.All(keys, key => Assert.True(manager.HasBinding(new KeyAction(key)), group + " " + width + " " + key));
						Assert.Contains(ButtonNames.Left, keys);
						Assert.Contains(ButtonNames.Right, keys);
						if (group is K.CalculatorCalculus)
							Assert.Contains(ButtonNames.X, keys);
					}
			}
		}

		[Fact]
		public void LongPressOnTheExpressionCopiesAndPastesThroughTheClipboard() {
			var screens = RunSystem(Directory.CreateTempSubdirectory().FullName, "tap 2\ntap +\ntap 3\nlongtap 2+3\ntap Copy\nlongtap 2+3\ntap Paste\nquit\n");
			Assert.Equal(new[] { "Copy", "Paste" }, screens[4]);
			// The long press put the cursor after the 2; the copied 2+3 goes in there.
			Assert.Contains("22+3+3", screens.Last());
		}

		[Fact]
		public void DragAcrossAHistoryRowIsNoTap() {
			var screens = RunSystem(Directory.CreateTempSubdirectory().FullName, "tap 2\ntap +\ntap 3\ntap =\ndrag 60 420 1000 420\nquit\n");
			// Lifted far from where it went down, the finger reused neither the row's expression nor its answer.
			Assert.Equal(screens[4], screens[5]);
		}
	}
}

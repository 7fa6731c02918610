using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AndroidSystem;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Common;

namespace Zenmerio.Tests.Contexts {
	/// <summary>
	/// README's start: the system program (stubs/AndroidSystem) starting the free calculator here, in this
	/// process, as a new process's, on a fresh data folder; or (Run) the built program in a process of its own.
	/// Disposed, it quits and leaves what a new process starts from: nothing bought, the upgrade state and the
	/// reference root not yet known, and no data folder.
	/// </summary>
	public class SystemProgram : IDisposable {
		public SystemProgram() {
			CalculatorApp.NewProcess();
			Phone = Device.Start("com.zenmerio.freegraphingcalculator", DataRoot);
		}

		public string DataRoot { get; } = Path.Combine(Path.GetTempPath(), "zenmerio-phone-" + Guid.NewGuid().ToString("N"));
		public Device Phone { get; }

		/// <summary>The texts on the screen, top to bottom.</summary>
		public List<string> Texts => Phone.Frame.Texts.Select(t => t.Text).ToList();

		/// <summary>One command, then the screen drawn, as the system program prints it after each.</summary>
		public void Step(string step) => Steps(Phone, step);

		/// <summary>Each command in turn on the phone, each answered with its screen drawn.</summary>
		public static void Steps(Device phone, params string[] steps) {
			foreach (var step in steps) {
				Assert.Null(phone.Step(step));
				Assert.NotNull(phone.Frame);
			}
		}

		public void Dispose() {
			Phone.Quit();
			Billing.AppStore.Reset();
			if (AppType.Current is CalculatorAppType app)
				app.IsProVersionFuzzy = FuzzyBool.Maybe;
			CalculatorApp.ForgetReferenceRoot();
			CalculatorApp.NewProcess();
			// The app may still be writing its leaving save into the folder.
			try {
				if (Directory.Exists(DataRoot))
					Directory.Delete(DataRoot, true);
			} catch (IOException) {
			}
		}

		/// <summary>
		/// README's start command: the built system program runs the package in a process of its own, on the
		/// data folder as its TMPDIR, the input on its standard input; answers all it printed once it has quit.
		/// </summary>
		public static string Run(string dataFolder, string input, string package = "com.zenmerio.freegraphingcalculator") {
			var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AndroidSystem.dll"));
			start.ArgumentList.Add(package);
			start.Environment["TMPDIR"] = dataFolder;
			using (var system = Process.Start(start)) {
				system.StandardInput.Write(input);
				system.StandardInput.Close();
				var output = system.StandardOutput.ReadToEnd();
				Assert.True(system.WaitForExit(60000));
				Assert.Equal(0, system.ExitCode);
				return output;
			}
		}
	}
}

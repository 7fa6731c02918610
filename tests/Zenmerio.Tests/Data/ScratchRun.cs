using System;
using System.IO;
using System.Linq;
using AndroidSystem;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.DataLayer.UserData;
namespace Zenmerio.Tests.Data {
	[Collection("Android")]
	public class ScratchRun {
		[Fact]
		public void Run() {
			var dataRoot = Path.Combine(Path.GetTempPath(), "zenmerio-scratch-" + Guid.NewGuid().ToString("N"));
			var files = Directory.CreateDirectory(Path.Combine(dataRoot, "data", "data", "com.zenmerio.freegraphingcalculator", "files")).FullName;
			foreach (var f in Directory.GetFiles("/tmp/persist-run-i/android-standin/data/data/com.zenmerio.freegraphingcalculator/files")) File.Copy(f, Path.Combine(files, Path.GetFileName(f)));
			var device = Device.Start("com.zenmerio.freegraphingcalculator", dataRoot);
			System.Threading.Thread.Sleep(1000);
			device.Step("screen");
			var w = (CalculatorWindowContext)AppEnvironment.MainContext;
			var wm = w.GetWindowModel();
			Console.WriteLine("DBG loaded=" + wm.GetSettings().HaveLoaded + " store=" + ((FileStore)wm.GetStore()).GetLoadState() + " tables=" + string.Join(",", wm.Tables.GetAllTables().Keys) + " calcRows=" + (wm.Tables.GetAllTables().TryGetValue("Calculator", out var t) ? t.RowCount() : -1));
			Console.WriteLine("DBG history=" + w.CalculatorContext.DisplayHistory.Value.Count);
			Console.WriteLine("DBG texts=" + string.Join("|", device.Frame.Texts.Select(x => x.Text).Take(12)));
		}
	}
}

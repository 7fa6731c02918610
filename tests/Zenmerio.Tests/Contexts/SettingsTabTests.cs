using System;
using System.IO;
using System.Linq;
using Android.Content;
using AndroidSystem;
using Xunit;

namespace Zenmerio.Tests.Contexts {
	/// <summary>
	/// The free calculator's Settings tab and crash report, through the system program's start.
	/// </summary>
	[Collection("Android")]
	public class SettingsTabTests : SystemProgram {
		void Do(params string[] steps) {
			foreach (var step in steps) {
				var message = Phone.Step(step);
				Assert.True(message == null, message + ": " + string.Join("|", Texts));
			}
		}

		/// <summary>A screen pushed from the one that pushed within half a second is dropped (a double tap), as a person is slower.</summary>
		void AfterAPause(string step) {
			System.Threading.Thread.Sleep((int)Zenmerio.Common.AppEnvironment.RepeatNavigationMilliseconds + 100);
			Do(step);
		}

		[Fact]
		public void ScientificNotationChoiceShowsInAnAnswer() {
			Do("tab Settings", "tap Scientific notation");
			AfterAPause("tap Use above");
			Do("tap 1000000/1E6", "tab Calculator");
			Do("tap 1", "tap 2", "tap 3", "tap 4", "tap 5", "tap 6", "tap 7", "tap ×", "tap π", "tap =");
			Assert.Contains("3.87850662E6", Texts);

			// Back to the default, for the tests after this one in the process.
			Do("tab Settings");
			AfterAPause("tap 1000000/1E6");
			Do("tap 10000000000/1E10");
			AfterAPause("back");
		}

		[Fact]
		public void AfterAResetTheListShowsTheDefaults() {
			Do("tab Settings", "tap Radians", "tap Degrees");
			Assert.Contains("Degrees", Texts);
			AfterAPause("tap reset");
			Do("tap Tap to reset calculator settings", "back");
			var texts = Texts;
			Assert.Contains("Radians", texts);
			Assert.DoesNotContain("Degrees", texts);
			// Nothing differs from the defaults now, so the title button no longer offers a reset.
			Assert.DoesNotContain("reset", texts);

			// A "reset" drawn before the settings came back to their reset values answers a press with
			// "no reset": the Sig Figs switch changes a value in place; the title is built when the screen shows.
			var sigFigs = Phone.Frame.Texts.Last(t => t.Text == "Sig Figs");
			var sigFigsSwitch = $"tap 726 {(sigFigs.Bounds.Top + sigFigs.Bounds.Bottom) / 2}";
			Do(sigFigsSwitch);
			AfterAPause("tap Help");
			AfterAPause("back");
			Assert.Contains("reset", Texts);
			Do(sigFigsSwitch, "tap reset");
			Assert.Contains("no reset", Texts);
		}

		/// <summary>A setting changed after an earlier reset: the row says "Tap to reset", so a tap resets, not undoes the earlier reset.</summary>
		[Fact]
		public void ASecondResetResetsInsteadOfUndoingTheFirst() {
			Do("tab Settings", "tap Radians", "tap Degrees");
			AfterAPause("tap reset");
			Do("tap Tap to reset calculator settings", "back");
			AfterAPause("tap Radians");
			Do("tap Degrees");
			AfterAPause("tap reset");
			Do("tap Tap to reset calculator settings");
			Assert.Contains("Tap to undo", Texts);
			Do("back");
			Assert.Contains("Radians", Texts);
			Assert.DoesNotContain("Degrees", Texts);
		}

		/// <summary>
		/// With Sig Figs on, a sum keeps figures down to the coarser last significant digit of its
		/// terms: 0.52 + 0.013 is good to hundredths, 0.53 (two figures, the underscore after them).
		/// </summary>
		[Fact]
		public void SigFigsSumKeepsTheCoarserLastDigitOfItsTerms() {
			Do("tab Settings");
			var sigFigs = Phone.Frame.Texts.Last(t => t.Text == "Sig Figs");
			Do($"tap 726 {(sigFigs.Bounds.Top + sigFigs.Bounds.Bottom) / 2}", "tab Calculator",
				"tap 0", "tap .", "tap 5", "tap 2", "longtap π sig", "tap +",
				"tap 0", "tap .", "tap 0", "tap 1", "tap 3", "longtap π sig", "tap =");
			Assert.Contains("0.53_3", Texts);
		}

		[Fact]
		public void AResetRowResetsTheGraphImageOptions() {
			Do("tab Equations", "tap y1(x) =", "tap x", "tap save", "tab Graph");
			foreach (var step in new[] { "tap Options", "tap Generate image", "tap Detailed", "tap more choices", "back" })
				AfterAPause(step);
			Do("tab Settings", "tap Radians", "tap Degrees");
			AfterAPause("tap reset");
			Do("tap Tap to reset calculator settings", "tap Tap to reset graph image settings", "back");
			Assert.DoesNotContain("reset", Texts);
		}

		[Fact]
		public void SendOnACrashReportStartsAnEmailWithTheReport() {
			Android.Runtime.AndroidEnvironment.RaiseThrowable(new InvalidOperationException("a crash for the report"));
			Assert.Contains("Crash Report", Texts);
			var before = Context.StartedActivities.Count;
			Do("tap Send");
			var mail = Context.StartedActivities.Skip(before).First();
			Assert.Equal(Intent.ActionSend, mail.Action);
			Assert.Equal("Crash Report", mail.GetStringExtra(Intent.ExtraSubject));
			Assert.Contains("a crash for the report", mail.GetStringExtra(Intent.ExtraText));
			// Activities of earlier starts in this process report the crash too; their dialogs go.
			for (int i = 0; i < 5 && Texts.Contains("Crash Report"); i++)
				Do("tap Cancel");
		}
	}
}

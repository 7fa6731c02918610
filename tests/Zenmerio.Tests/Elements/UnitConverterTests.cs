using System;
using System.IO;
using System.Linq;
using Android.Views.InputMethods;
using Android.Widget;
using Xunit;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Elements {
	/// <summary>
	/// The unit converter from the free calculator's units key, through the system program's start.
	/// </summary>
	[Collection("Android")]
	public class UnitConverterTests : SystemProgram {
		/// <summary>Taps the unit in the output (right) column of the picker.</summary>
		void TapOutputUnit(string unit) {
			var row = Phone.Frame.Texts.Where(t => t.Text == unit).OrderBy(t => t.Bounds.Left).Last();
			Steps(Phone, $"tap {row.Bounds.CenterX()} {row.Bounds.CenterY()}");
		}

		/// <summary>Types into the n-th text field of the screen and ends with Done, as the soft keyboard does.</summary>
		void TypeInto(int field, string text) {
			var edit = Fields()[field];
			edit.RequestFocus();
			var keys = edit.OnCreateInputConnection(new EditorInfo());
			keys.DeleteSurroundingText(edit.Text.Length, 0);
			keys.CommitText(new Java.Lang.String(text), 1);
			keys.PerformEditorAction(ImeAction.Done);
			Phone.Settle();
		}

		System.Collections.Generic.List<EditText> Fields() {
			var found = new System.Collections.Generic.List<EditText>();
			void Walk(Android.Views.View v) {
				if (v is EditText e) found.Add(e);
				if (v is Android.Views.ViewGroup g)
					for (int i = 0; i < g.ChildCount; i++) Walk(g.GetChildAt(i));
			}
			Walk(Phone.Activity.Window.DecorView);
			return found;
		}

		[Fact]
		public void AnotherQuantityListsItsOwnUnitsAndConverts() {
			Steps(Phone, "tap units", "tap Mass");
			var texts = Texts;
			Assert.Contains("gram", texts);
			Assert.Contains("ounce", texts);
			Assert.DoesNotContain("centimeter", texts);
			TapOutputUnit("ounce");
			Assert.Contains("0.0352739619", Texts);
			// Cancel goes back to the calculator and puts nothing into it.
			Steps(Phone, "tap cancel");
			Assert.Contains("units", Texts);
			Assert.DoesNotContain(Texts, t => t.Contains("g/oz"));
		}

		[Fact]
		public void DefinedUnitIsListedConvertsAndGoesBackIntoTheCalculator() {
			Steps(Phone, "tap units", "tap Length", "tap e", "tap e");
			Assert.True(Texts.Contains("Unit of Length"), string.Join("\n", Texts));
			// Saved with a blank name, nothing is added (AddErrorMessage shows nothing) and the converter is back.
			Steps(Phone, "tap Save");
			Assert.Contains("Unit Converter", Texts);
			Assert.DoesNotContain(Texts, t => t.StartsWith("yd"));

			// A long press on e defines a unit as the double tap does; the converter asks for the same screen again,
			// a screen change the app takes only 500 ms after the last (README).
			Steps(Phone, "wait 600", "longtap e");
			// The name field, still empty, is tapped where it starts (the row's middle) and typed into as a user does.
			var nameRow = Phone.Frame.Texts.First(t => t.Text == "Unit name").Bounds;
			Steps(Phone, FormattableString.Invariant($"tap 550 {nameRow.CenterY()}"), "type yd3", "enter");
			TypeInto(2, "0.9144");
			// The field is as wide as its text for width, so the typed value is drawn whole, not cut to its first digit.
			Assert.Contains("0.9144", Texts);
			Steps(Phone, "tap Save");
			Assert.True(Texts.Contains("Unit Converter"), string.Join("\n", Texts));
			Assert.True(Texts.Contains("yd3"), string.Join("|", Texts));

			var left = Phone.Frame.Texts.Where(t => t.Text == "yd3").OrderBy(t => t.Bounds.Left).First();
			Steps(Phone, $"tap {left.Bounds.CenterX()} {left.Bounds.CenterY()}");
			TapOutputUnit("meter");
			Steps(Phone, "tap 2");
			Assert.Contains("1.8288", Texts);

			// OK puts the converted value, labelled with the units' abbreviations (a defined unit's are its initials), into the calculator.
			Steps(Phone, "tap OK");
			Assert.True(Texts.Contains("(2y/m)"), string.Join("|", Texts));
			// The expression outlives a start in this process (the app's statics), so it is cleared for the next test.
			Steps(Phone, "tap clr");
		}

		/// <summary>
		/// Behind the upgrade the converter lists Currency once the day's rates are in (served here, 1.25 US
		/// dollars a euro), and 10 euros convert to 12.5 US dollars.
		/// </summary>
		[Fact]
		public void BoughtConverterConvertsEurosToDollarsAtTheServedRate() {
			Phone.Quit();
			var ratesFile = DataRoot + ".rates";
			File.WriteAllLines(ratesFile, new[] { "USD 1.25" });
			var hosts = Environment.GetEnvironmentVariable("ANDROID_HOSTS");
			Billing.AppStore.MarkBought("pro_upgrade");
			try {
				using (var rates = new Servers.ExchangeRates(ratesFile)) {
					Environment.SetEnvironmentVariable("ANDROID_HOSTS", "www.ecb.europa.eu=" + rates.Address);
					// A new process's start, which has not asked the store about the upgrade yet.
					using (var app = new SystemProgram()) {
						app.Step("tap units");
						// The rates come on another thread.
						for (int i = 0; i < 100 && !app.Texts.Contains("Currency"); i++)
							System.Threading.Thread.Sleep(100);
						app.Step("tap Currency");
						// The output (right) column's US dollar; the input column keeps its first unit, euro.
						var dollar = app.Phone.Frame.Texts.Where(t => t.Text == "US dollar").OrderBy(t => t.Bounds.Left).Last();
						foreach (var step in new[] { FormattableString.Invariant($"tap {dollar.Bounds.CenterX()} {dollar.Bounds.CenterY()}"), "tap 1", "tap 0" })
							app.Step(step);
						Assert.True(app.Texts.Contains("12.5") && app.Texts.Contains("euros"), string.Join("|", app.Texts));
					}
				}
			} finally {
				Environment.SetEnvironmentVariable("ANDROID_HOSTS", hosts);
				File.Delete(ratesFile);
			}
		}

		/// <summary>
		/// The converter's selected background shows the quantity and units picked at the start (Length, centimeter in
		/// both unit columns), then a tapped quantity (Mass) instead of the one before it, and a tapped unit.
		/// </summary>
		[Fact]
		public void SelectedQuantityAndUnitsAreHighlighted() {
			bool Highlighted(string text, int column = 0) {
				var row = Phone.Frame.Texts.Where(t => t.Text == text).OrderBy(t => t.Bounds.Top).ThenBy(t => t.Bounds.Left).ElementAt(column).Bounds;
				return Phone.Frame.Ops.Any(o => o.Kind == Android.Graphics.DrawKind.Rect && o.Color == new Android.Graphics.Color(136, 198, 254)
					&& o.Bounds.Top <= row.CenterY() && o.Bounds.Bottom >= row.CenterY() && o.Bounds.Left <= row.CenterX() && o.Bounds.Right >= row.CenterX());
			}
			Steps(Phone, "tap units");
			Assert.True(Highlighted("Length") && Highlighted("centimeter", 0) && Highlighted("centimeter", 1));
			Assert.False(Highlighted("inch", 1));
			Steps(Phone, "tap Mass");
			Assert.True(Highlighted("Mass"));
			Assert.False(Highlighted("Length"));
			TapOutputUnit("ounce");
			Assert.True(Highlighted("ounce", 1) && !Highlighted("ounce", 0));
		}
	}
}

/*
 * Checks that the calculator's bundled resources load into the models its screens use: the
 * function and constant lists, the unit converter's quantities and conversions, the images for
 * icons, buttons and upgrade banners, the keypad layout, the help text and the reference root.
 * Each test opens a CalculatorApp in a using block, which sets up the app's statics before the
 * loaders run and disposes of them afterwards.
 */
using System;
using System.Linq;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Purchase;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Maths.UnitConverter;
using Zenmerio.Calculator.Droid;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Droid;
using Zenmerio.Model.Export;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Resources {
	/// <summary>
	/// Sharing the Android collection keeps these tests from running alongside the other tests that
	/// set the same process-wide statics.
	/// </summary>
	[Collection("Android")]
	public class LoaderTests {
		/// <summary>
		/// Keeps only TextWithHintListItem rows, in their order, so rows of any other kind never
		/// appear in the arrays the tests compare.
		/// </summary>
		static string[] Texts(System.Collections.Generic.IEnumerable<IListItem> rows) =>
			rows.OfType<TextWithHintListItem>().Select(r => r.DisplayText).ToArray();

		[Fact]
		public void FunctionListIsBuiltFromTheFunctionsPlist() {
			using (var setup = new CalculatorApp()) {
				var window = (IGetWindowModel)setup.Window;
				// The top-level list's Children order is exactly what the next assertion compares,
				// so reordering the source breaks it.
				var list = FunctionListFactory.FromSource(FunctionListSource.FUNC, window, 3, new Requirements());
				Assert.Equal("Functions", list.Title);
				Assert.Equal(new[] { "Basic", "Logarithms", "Probability", "Complex numbers", "User functions" }, Texts(list.Children));
				// Index 2 is "Probability" in the order asserted just above.
				var probability = (FunctionListEntryWithSublist)list.Children[2];
				var rows = probability.GetChildren(window);
				Assert.Equal(new[] { "fact(", "comb( , )", "perm( , )", "normal", "exponential" }, Texts(rows));
				// A distribution row is the stat template filled in: one comma per parameter of the
				// normal distribution (mean, standard deviation), x last (the point comes last).
				var normal = ((FunctionListEntryWithSublist)rows[3]).GetChildren(window);
				// Only the first row of the normal distribution's sublist is checked, together
				// with its hint.
				Assert.Equal("normalpdf( , , x )", Texts(normal)[0]);
				Assert.Equal("Density at x with parameters mean, standard deviation", ((TextWithHintListItem)normal[0]).TextWithHint.Hint);
			}
		}

		[Fact]
		public void UnitConverterQuantitiesComeFromTheUnitsPlist() {
			using (new CalculatorApp()) {
				var model = UnitConverterModelStatics.FromDisk();
				Assert.Equal(new[] { "Length", "Mass", "Temperature", "Time" }, model.QuantityList.Select(q => q.Name));
				var temperature = model.QuantityList.Single(q => q.Name == "Temperature");
				// Through the main unit (kelvin), with each unit's offset.
				var f = Quantity.ConvertedAmountBetweenUnits(100, temperature.UnitWithName("degree Celsius"), temperature.UnitWithName("degree Fahrenheit"));
				// The precision of 6 compares after rounding to six decimals, so floating error
				// from the two offset steps doesn't fail the test (100 °C → 373.15 K → 212 °F).
				Assert.Equal(212, f, 6);
			}
		}

		[Fact]
		public void EveryQuantityOfTheUnitConverterHasItsIcon() {
			using (new CalculatorApp()) {
				// Each quantity loaded from disk must resolve to an icon image, so adding a
				// quantity without its image fails here.
				foreach (var quantity in UnitConverterModelStatics.FromDisk().QuantityList)
					Assert.NotNull(Zenmerio.Calculator.Resources.CalculatorResourceProvider.Provider.SelectImageVersion(UnitConverterStatics.IconPath(quantity), 64));
			}
		}

		[Fact]
		public void TitleBarButtonsAndUpgradeBannersHaveTheirImages() {
			using (new CalculatorApp()) {
				// Only banner modes that report an image are checked, each under the
				// "ProUpgrade.Images." prefix plus its file name.
				var banners = ProUpgradeInfoModes.ModeMakers().Concat(ProUpgradeInfoModes.AllDontUpgrades())
					.Concat(new Func<ProUpgradeInfoMode>[] { ProUpgradeInfoModes.FridayThe13th, ProUpgradeInfoModes.IdesOfMarch })
					.Select(make => make()).Where(mode => mode.HasImage()).Select(mode => "ProUpgrade.Images." + mode.Filename);
				var prefixes = new[] { TitleBarResourcePaths.Button, TitleBarResourcePaths.UpArrow, TitleBarResourcePaths.BackArrow, ButtonElements.OKPath, ButtonElements.CancelPath };
				// The prefix is passed as the message, so a failure names the image path that
				// didn't resolve.
				foreach (var prefix in prefixes.Concat(banners))
					Assert.True(Zenmerio.Calculator.Resources.CalculatorResourceProvider.Provider.SelectImageVersion(prefix, 64) != null, prefix);
			}
		}

		[Fact]
		public void CalculatorKeypadLayoutIsParsedIntoItsKeys() {
			using (new CalculatorApp()) {
				var layout = KeyboardLayoutEngine.SelectKeyboard(KeyboardStreamReaders.Calculator);
				// ToDictionary throws on a repeated name, so a layout that declares the same key
				// twice also fails here.
				var keys = layout.Keys.ToDictionary(k => k.Name);
				foreach (var name in new[] { "key_func", "key_trig", "key_cnst", "key_matrix", "key_units", "key_eE", "key_clr", "key_del", "key_0", "key_add", "key_equal" })
					Assert.Contains(name, keys.Keys);
				// The free calculator has no complex numbers, so "!dotI" gives the plain decimal key.
				Assert.Contains("key_dot", keys.Keys);
				Assert.DoesNotContain("key_dotI", keys.Keys);
				// Keys 7 and 8 share a row, with 7 to the left. Key 7 has a smaller Y than key 4.
				Assert.Equal(keys["key_7"].KeyFrame.Y, keys["key_8"].KeyFrame.Y);
				Assert.True(keys["key_7"].KeyFrame.X < keys["key_8"].KeyFrame.X);
				Assert.True(keys["key_7"].KeyFrame.Y < keys["key_4"].KeyFrame.Y);
			}
		}

		[Fact]
		public void CalculatorHelpScreenShowsItsText() {
			using (new CalculatorApp()) {
				var help = SpecificTextScreenContexts.CalculatorHelp();
				// The screen's text must match the help resource read directly, so both must load
				// the same file.
				Assert.Equal(new AppResources().Text("Help.Tabs.CalculatorHelp.txt"), help.Text);
			}
		}

		[Fact]
		public void ReferenceTabListsTheBuiltInTopicsButNoUnboughtPurchase() {
			using (var setup = new CalculatorApp()) {
				var window = (CalculatorWindowContext)setup.Window;
				var root = window.GetReferenceContextsViaWM().GetRoot(window);
				// Each row is cast to IGetText, so a root row without text throws instead of being
				// skipped.
				var rows = root.GetRowsForModel().Select(r => ((IGetText)r).GetText());
				// The package's root also offers a purchase, which is dropped while nothing is bought.
				Assert.Equal(new[] { "Algebra", "Trigonometry", "Get more" }, rows);
			}
		}

		[Fact]
		public void UpgradeRowEndsTheFunctionListButNotTheConstants() {
			using (var setup = new CalculatorApp()) {
				var window = (IGetWindowModel)setup.Window;
				var functions = FunctionListFactory.FromSource(FunctionListSource.FUNC, window, 3, new Requirements());
				var constants = FunctionListFactory.FromSource(FunctionListSource.CNST, window, 3, new Requirements());
				// The last function row must not open a sublist, which sets the upgrade row apart
				// from the category rows.
				Assert.IsNotType<FunctionListEntryWithSublist>(functions.Children.Last());
				// Each constant shows the name its value is displayed by.
				Assert.Equal(new[] { "c", "g", "G", "h", "NA" }, Texts(constants.Children));
				// Every constant is a plain FunctionListEntry, with no upgrade row or sublist
				// among them.
				Assert.All(constants.Children, c => Assert.IsAssignableFrom<FunctionListEntry>(c));
			}
		}
	}
}

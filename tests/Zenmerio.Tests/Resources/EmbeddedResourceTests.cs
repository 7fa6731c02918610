using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using Zenmerio.Common;
using Zenmerio.Model.Export;

namespace Zenmerio.Tests.Resources {
	/// <summary>
	/// Finds the data files in the assembly by the names the code asks for, under the manifest
	/// prefix that AssemblyAdditions gives.
	/// </summary>
	class AppResources {
		static readonly Assembly A = typeof(PathCombiners).Assembly;

		public string Text(string name) {
			using (var reader = new StreamReader(A.GetManifestResourceStream(A.ManifestResourcePrefix() + name))) return reader.ReadToEnd();
		}

		public bool Has(string name) => A.GetManifestResourceStream(A.ManifestResourcePrefix() + name) != null;

		public IEnumerable<string> WithPrefix(string prefix) => A.ManifestEntriesWithPrefix(prefix);
	}

	public class EmbeddedResourceTests {
		static readonly AppResources R = new AppResources();

		static Dictionary<string, XElement> Dict(XElement dict) {
			var d = new Dictionary<string, XElement>();
			var children = dict.Elements().ToList();
			for (int i = 0; i + 1 < children.Count; i += 2) d[children[i].Value] = children[i + 1];
			return d;
		}

		static XElement PlistRoot(string name) => XDocument.Parse(R.Text(name)).Element("plist").Elements().First();

		[Theory]
		[InlineData("Functions")]
		[InlineData("Constants")]
		[InlineData("TrigFunctions")]
		[InlineData("MatrixFunctions")]
		public void FunctionListPlistHasTitleAndEntriesWithContent(string root) {
			foreach (var prefix in new[] { "Plists.", "Resources.Plists." }) {
				var top = Dict(PlistRoot(prefix + root + ".xml"));
				Assert.Equal("string", top["barTitle"].Name.LocalName);
				var rows = top["content"].Elements("dict").Select(Dict).ToList();
				Assert.NotEmpty(rows);
				// Each row is a function ("content" string), a sublist ("content" dict) or a
				// distribution that the stat template expands.
				Assert.All(rows, row => Assert.True(row.ContainsKey("content") || row.ContainsKey("#FullDistributionName")));
			}
		}

		[Fact]
		public void UnitsPlistGivesQuantitiesWhoseMainUnitIsListed() {
			var quantities = PlistRoot("Plists.Units.xml").Elements("dict").Select(Dict).ToList();
			Assert.Equal(new[] { "Length", "Mass", "Time", "Temperature" }, quantities.Select(q => q["quantityName"].Value));
			foreach (var q in quantities) {
				var units = q["unitsArray"].Elements("dict").Select(Dict).ToList();
				Assert.Contains(units, u => u["name"].Value == q["mainUnit"].Value);
				Assert.All(units, u => Assert.Equal("real", u["conversion"].Name.LocalName));
			}
		}

		[Fact]
		public void CurrencyPlistNamesUnitsByTheAbbreviationRatesUse() {
			var q = Dict(PlistRoot("UnitConverter.Currencies.xml"));
			var units = q["unitsArray"].Elements("dict").Select(Dict).ToList();
			var main = units.Single(u => u["name"].Value == q["mainUnit"].Value);
			Assert.Equal("1", main["conversion"].Value);
			// Rates arrive per currency code; units without a bundled rate show "no data".
			Assert.All(units, u => Assert.Matches("^[A-Z]{3}$", u["abbreviation"].Value));
		}

		static Dictionary<string, string> SpaceDelimited(string name) =>
			R.Text(name).Split('\n').Where(l => l.Trim() != "").ToDictionary(l => l.Substring(0, l.IndexOf(' ')), l => l.Substring(l.IndexOf(' ') + 1));

		[Fact]
		public void KeypadLayoutKeysHaveTextAndImages() {
			foreach (var layout in R.WithPrefix("KeyboardLayouts.LayoutTextFiles."))
				KeysHaveTextAndImages(layout);
		}

		static void KeysHaveTextAndImages(string layout) {
			var texts = SpaceDelimited("KeyDisplaySets.KeyDisplayText.txt");
			var suffixes = SpaceDelimited("ResourceUtilities.SuffixToButton.txt");
			var lines = R.Text(layout).Split('\n').Where(l => l != "" && !l.StartsWith("#"));
			foreach (var token in lines.SelectMany(l => l.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries)).Select(t => t.Split('+')[0])) {
				// A token is the key name, one separator and a two-letter colour code (and maybe
				// "+" and a foreground image); the layout engine names size, more, up and down itself.
				var name = token.Substring(0, token.Length - 3).Replace("!dotI", "dotI");
				Assert.True(texts.ContainsKey(name) || name.StartsWith("Matrix") || new[] { "matrixList", "size", "more", "up", "down" }.Contains(name), token);
				var images = suffixes[token.Substring(token.Length - 2)].Split('_');
				// Key images are looked up as image versions: the prefix, a dot and "WxH.png".
				Assert.Equal(new[] { "KeyboardLayouts.Images." + images[0] + ".64x64.png" }, R.WithPrefix("KeyboardLayouts.Images." + images[0] + "."));
				Assert.Equal(new[] { "KeyboardLayouts.PressedImages." + images[1] + ".64x64.png" }, R.WithPrefix("KeyboardLayouts.PressedImages." + images[1] + "."));
			}
		}

		[Fact]
		public void RepeatedKeyCellsFillTheirRectangle() {
			// Cells with the same token merge into one key framed by their bounding box, so the
			// cells must fill it, or the key would cover its neighbours.
			foreach (var layout in R.WithPrefix("KeyboardLayouts.LayoutTextFiles.")) {
				var rows = R.Text(layout).Split('\n').Where(l => l != "" && !l.StartsWith("#")).Select(l => l.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries)).ToList();
				var cells = rows.SelectMany((row, y) => row.Select((token, x) => (token, x, y)));
				foreach (var key in cells.GroupBy(c => c.token)) {
					var area = (key.Max(c => c.x) - key.Min(c => c.x) + 1) * (key.Max(c => c.y) - key.Min(c => c.y) + 1);
					Assert.True(area == key.Count(), layout + " " + key.Key);
				}
			}
		}

		[Theory]
		[InlineData("Help.Tabs.CalculatorHelp.txt")]
		[InlineData("Help.Tabs.StatsHelp.txt")]
		[InlineData("Help.ComplexNumbers.Branch Cuts.txt")]
		[InlineData("Text.PaidVersion.txt")]
		[InlineData("Resources.Text.PaidVersion.txt")]
		[InlineData("Html.Default.htmlPrefix")]
		public void TextsOpenByTheNameTheirScreenAsks(string name) {
			Assert.False(string.IsNullOrWhiteSpace(R.Text(name)));
		}

		[Fact]
		public void FunctionGeneratorsHaveTheDefaultLevelsAndDefineTheirConstants() {
			var lines = R.Text("GuessMyFunctionGame.FunctionGenerators.txt").Split('\n').Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")).ToList();
			var split = lines.IndexOf("%%");
			var keys = lines.Take(split).Select(l => l.Substring(0, 1)).ToList();
			var patterns = lines.Skip(split + 1).Where(l => !l.StartsWith("Level")).ToList();
			// The game's default levels are 0-6 8-10 12-14 16.
			Assert.True(lines.Skip(split + 1).Count(l => l.StartsWith("Level")) >= 17);
			foreach (var token in patterns.SelectMany(p => p.Split(' ')).Where(t => t.Length == 1 && char.IsLetter(t[0]) && t != "x"))
				Assert.Contains(token, keys);
		}

		static List<ExportSubjectRowModel> Rows(string id) =>
			JObject.Parse(R.Text(PathCombiners.Embedded("Reference", id)))["Children"].ToObject<List<ExportSubjectRowModel>>();

		[Fact]
		public void ReferenceRootListsTopicsWhosePagesResolve() {
			// The built-in package sits under "Reference"; its root subject is named by the root Id.
			var rows = Rows("B6DC6A43838E427B");
			Assert.Contains(rows, r => r.Text == "Algebra" && r.RowAction == SubjectAction.Default);
			Assert.Contains(rows, r => r.RowAction == SubjectAction.Purchase);
			foreach (var topic in rows.Where(r => r.RowAction == SubjectAction.Default)) {
				// A topic opens its own subject list; each of its rows is an html page.
				foreach (var page in Rows(topic.Id))
					Assert.True(R.Has(PathCombiners.Embedded("Reference", page.Id + ".html")), page.Text);
			}
			var links = JObject.Parse(R.Text(PathCombiners.Embedded("Reference", "links.json")));
			Assert.All(links.Properties(), p => Assert.True(R.Has("Reference." + (string)p.Value + ".html")));
		}
	}
}

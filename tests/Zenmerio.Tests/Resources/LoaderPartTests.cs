using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.DataLayer;
using Zenmerio.Common;

namespace Zenmerio.Tests.Resources {
	/// <summary>
	/// The data files read through the parts of their loaders that build while the rest is held
	/// out with the screens: the plist tree through NodePreprocessor, the keypad through the key
	/// names the bindings use.
	/// </summary>
	public class LoaderPartTests {
		static readonly AppResources R = new AppResources();

		// The tree PlistParseHelper builds: dict, array, string, true.
		static GenericAttribute Attribute(XElement e) {
			switch (e.Name.LocalName) {
				case "dict":
					var children = e.Elements().ToList();
					var d = new Dictionary<string, GenericAttribute>();
					for (int i = 0; i + 1 < children.Count; i += 2) d[children[i].Value] = Attribute(children[i + 1]);
					return new DictionaryAttribute(d);
				case "array": return new ArrayAttribute(e.Elements().Select(Attribute));
				case "true": return new BooleanAttribute(true);
				default: return new StringAttribute(e.Value, false);
			}
		}

		static List<DictionaryAttribute> Rows(DictionaryAttribute list) => ((ArrayAttribute)list["content"]).Payload.Cast<DictionaryAttribute>().ToList();

		[Fact]
		public void UserFunctionSectionOfTheFunctionListExpandsToOneRowPerEquation() {
			var root = (DictionaryAttribute)Attribute(XDocument.Parse(R.Text("Resources.Plists.Functions.xml")).Root.Elements().First());
			var section = (DictionaryAttribute)Rows(root).Single(r => r.StringForKey("rowTitle") == "User functions")["content"];

			var expanded = NodePreprocessor.ProcessDictionary(section, 3);

			Assert.Equal(new[] { "y1(", "y2(", "y3(" }, Rows(expanded).Select(r => r.StringForKey("content")));
			Assert.Equal("Function y2 from the Equations tab", Rows(expanded)[1].StringForKey("hint"));
			Assert.Equal("y##(", Rows(section).Single().StringForKey("content"));
		}

		[Fact]
		public void CalculatorKeypadHasTheKeysTheBindingsName() {
			// Names as the layout engine gives them: comment lines skipped, "key_" and the token
			// without its colour suffix, the decimal key with its complex-number form.
			var names = R.Text("KeyboardLayouts.LayoutTextFiles.Calculator.txt").Split('\n')
				.Where(l => !l.StartsWith("#")).SelectMany(l => l.Replace("!dotI", "dotI").Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries))
				.Select(t => "key_" + t.Substring(0, t.Length - 3)).ToList();
			var bound = new[] { ButtonNames.Digit0, ButtonNames.Digit5, ButtonNames.Digit9, ButtonNames.DotI, ButtonNames.Add, ButtonNames.Subtract,
				ButtonNames.Multiply, ButtonNames.Divide, ButtonNames.Power, ButtonNames.OpenParen, ButtonNames.EqualCloseParen, ButtonNames.EqualButton,
				ButtonNames.Clear, ButtonNames.Delete, ButtonNames.Func, ButtonNames.Trig, ButtonNames.Constants, ButtonNames.MatrixFunctions,
				ButtonNames.eE, ButtonNames.Units };
			Assert.All(bound, name => Assert.Contains(name, names));
		}
	}
}

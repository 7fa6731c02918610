using System.Linq;
using Xunit;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Tests.Contexts;

namespace Zenmerio.Tests.Elements {
	/// <summary>The equation being edited, on the equation screen the Equations tab opens for y1.</summary>
	[Collection("Android")]
	public class EquationEditTests {
		[Fact]
		public void TypedEquationStaysOnOneLine() {
			using (var app = new CalculatorApp()) {
				var model = (IGetWindowModel)app.Window;
				var equation = app.Show(EquationContext.New(model, new EquationListContext(model).Equations[0]));
				CalculatorApp.Press(equation, "key_x", "key_power", "key_2");
				// The display is laid out again for its new text, not kept at the width of the empty one.
				var texts = app.Activity.WindowRoot.PerformTraversals().Texts.Select(t => t.Text).ToList();
				Assert.Contains("x^2", texts);
			}
		}

		[Theory]
		[InlineData(KeyboardWidth.Medium)]
		[InlineData(KeyboardWidth.Wide)]
		public void KeyTheRightParenUpdaterRelabelsIsTheSaveKey(KeyboardWidth width) {
			using (var app = new CalculatorApp()) {
				var model = (IGetWindowModel)app.Window;
				model.GetSettingsViaWM().PortraitKeyboardType = width;
				var equation = app.Show(EquationContext.New(model, new EquationListContext(model).Equations[0]));
				var keyboard = ((EquationElement)equation.GetContentElement()).GetKeyboardElement();
				// The updater relabels the first key showing save or ); that key must save (or close a paren).
				var key = keyboard.FirstButton(b => b.Text == "save" || b.Text == ")");
				Assert.Equal(("key_save", "save"), (key.ButtonName, key.Text));
			}
		}
	}
}

/*
 * Pairs a test button's label with the action it runs. Both properties can be replaced after
 * construction.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Navigation;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	class TestWrapperElementButtonModel {
		public string Text { get; set; }
		public Action PressAction { get; set; }

		public TestWrapperElementButtonModel(string text, Action pressAction) {
			Text = text;
			PressAction = pressAction;
		}
	}
}

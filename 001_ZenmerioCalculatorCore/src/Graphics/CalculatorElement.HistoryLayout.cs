/*
 * Splits the calculator's measured height between display, keyboard and history. The history gets
 * whatever the display and keyboard leave, and the keyboard's maximum height is cut so that 35% of
 * the non-display height stays reserved for history. The base class creates the children first,
 * and then a fresh managed list is passed to UpdateHistory. The file also picks the text shown on
 * the combined equals/right-paren key.
 */
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Notifications;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Graphics {
	using Core.ListView;
	using Contexts;
	using Keyboard;
	using Contexts.ContextInterfaces;
	partial class CalculatorElement {
		public CalculatorElement(CalculatorContext context) :
			base(context) {

		}
		protected override AbstractExpressionElementFactory GetExpressionElementFactory() {
			return new TextExpressionElementFactory();
		}
		/// <summary>
		/// Worked example: a measured height of 800 and a display height of 200 leave 600, and 35%
		/// of that is 210, rounded by RoundToFloat.
		/// </summary>
		float MinHistoryHeight(System.Drawing.SizeF assigned) {
			var measured = Measured;
			var vertical = measured.Height;
			var displayHeight = DisplayHeight(assigned);
			var remaining = vertical - displayHeight;
			var minHistoryProportion = remaining * .35f;
			var minHistory = minHistoryProportion.RoundToFloat();
			return minHistory;
		}
		float HistoryHeight(System.Drawing.SizeF assigned) {
			var measured = Measured;
			var vertical = measured.Height;
			var displayHeight = DisplayHeight(assigned);
			var keyboardHeight = KeyboardHeight(assigned);
			var history = vertical - displayHeight - keyboardHeight;
			return history;
		}
		public void CreateHistory() {
			var list = ManagedLists.DefaultManagedListWithUpdates(null);
			UpdateHistory(list);
		}
		public void CreateChildren(CalculatorContext context) {
			base.CreateChildren(context);
			CreateHistory();
		}
		/// <summary>
		/// With a base maximum of 600 and the 210 minimum above, the keyboard may take at most 390,
		/// which keeps that minimum reserved for history.
		/// </summary>
		public override float KeyboardMaxHeight(System.Drawing.SizeF assigned) {
			var baseMax = base.KeyboardMaxHeight(assigned);
			var minHistory = MinHistoryHeight(assigned);
			var max = baseMax - minHistory;
			return max;
		}
		RectangleF historyFrame(System.Drawing.SizeF assigned) {
			var width = (float)Width;
			var height = HistoryHeight(assigned);
			var frame = new RectangleF(0, 0, width, height);
			return frame;
		}
		public override string EqualsRightParenKeyText(EqualsRightParenKeyState state) {
			switch (state) {
				case EqualsRightParenKeyState.Equals:
					return "=";
				case EqualsRightParenKeyState.RightParen:
					return ")";
				case EqualsRightParenKeyState.Smiley:
					return "=)";
				// Any other state falls back to the plain equals sign.
				default:
					return "=";
			}
		}
	}
}

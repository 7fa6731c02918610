using Zenmerio.Calculator.Core.Commands.Calculator;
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
	/// <summary>
	/// Main calculator screen: current expression, keyboard, and a scrolling history list.
	/// </summary>
	public class CalculatorElement :
		ExpressionWithKeyboardElement {
		public CalculatorElement(CalculatorContext context) :
			base(context) {

		}
		protected override AbstractExpressionElementFactory GetExpressionElementFactory() {
			return new TextExpressionElementFactory();
		}
		protected override void Initialize(ICurrentExpressionContext context) {
			base.Initialize(context);
			var calculatorContext = context as CalculatorContext;
			// Subscribes before calling Notify, so the store's immediate notification reaches
			// UpdateHistory.
			calculatorContext.RegisterHistoryCallback((hl) => UpdateHistory(hl));
			var store = calculatorContext.History.HistoryStore;
			store.Notify();
			NotificationCenter.DefaultCenter.AddObserver(this, "StressTest", (Notification n) => {
				CalculatorElementDebugAdditions.DebugStressTest(this);
			});
		}

		public ListViewSectionModel History { get; set; }

		public CalculatorContext CalculatorContext {
			get {
				IActionContext action = _Context;
				CalculatorContext calculatorContext = action as CalculatorContext;
				return calculatorContext;
			}
		}
		public override System.Collections.Generic.IEnumerable<Framework.IElement> GetDefaultChildren() {
			var list = base.GetDefaultChildren().ToList();
			list.Add(History);
			return list;
		}
		/// <summary>
		/// History keeps at least 35% of the height left after the display, rounded. For example
		/// 1000 high with a 200 display gives a minimum history of 280.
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
		/// <summary>
		/// History takes whatever height is left after the display and the keyboard.
		/// </summary>
		float HistoryHeight(System.Drawing.SizeF assigned) {
			var measured = Measured;
			var vertical = measured.Height;
			var displayHeight = DisplayHeight(assigned);
			var keyboardHeight = KeyboardHeight(assigned);
			var history = vertical - displayHeight - keyboardHeight;
			return history;
		}
		public override void Resume() {
			base.Resume();
			const ListViewScrollPosition position = ListViewScrollPosition.Bottom;
			History.SuggestedScroll = new ListViewScrollModel(position);
		}
		public void UpdateHistory() {
			var element = History;
			element.Invalidate();
		}
		public override KeyboardGroup WhichKeyboard {
			get {
				bool matrices = Settings.MS.MatricesOnMainKeyboard;
				if (matrices) {
					return KeyboardGroup.CalculatorMatrix;
				} else {
					return KeyboardGroup.Calculator;
				}
			}
		}
		/// <summary>
		/// Builds or refreshes the history model; an existing model is invalidated, while a new one
		/// needs no invalidation. The model is always scrolled to the bottom.
		/// </summary>
		public void UpdateHistory(ManagedListWithUpdates<IListItem> historyList) {
			var model = History;
			var existed = model != null;
			var context = CalculatorContext;
			var displayHistory = context.History;
			model = ListViewModelStatics.FromInputOutputPairList(historyList, displayHistory, model);
			var position = ListViewScrollPosition.Bottom;
			var scroll = new ListViewScrollModel(position, true);
			model.SuggestedScroll = scroll;
			History = model;
			model.UseScrollElement = true;
			if (existed) {
				model.Invalidate();
			}
			var separatorColor = Color.FromArgb(160, Color.White);
			model.SeparatorModel = new ListViewSeparatorModel(separatorColor, 2f);
		}
		public void UpdateHistory(IGetDisplay<ManagedListWithUpdates<IListItem>> listGetter) {
			var list = listGetter.GetDisplay();
			UpdateHistory(list);
		}
		public void CreateHistory() {
			var list = ListViewModelStatics.DefaultManagedListWithUpdates(null);
			UpdateHistory(list);
		}
		public void CreateChildren(CalculatorContext context) {
			base.CreateChildren(context);
			CreateHistory();
		}
		/// <summary>
		/// Caps the keyboard so the history never drops below its minimum height.
		/// </summary>
		public override float KeyboardMaxHeight(System.Drawing.SizeF assigned) {
			var baseMax = base.KeyboardMaxHeight(assigned);
			var minHistory = MinHistoryHeight(assigned);
			var max = baseMax - minHistory;
			return max;
		}
		/// <summary>
		/// History sits at the top of the element, full width.
		/// </summary>
		RectangleF historyFrame(System.Drawing.SizeF assigned) {
			var width = (float)Width;
			var height = HistoryHeight(assigned);
			var frame = new RectangleF(0, 0, width, height);
			return frame;
		}
		public override void UnadjustedArrangeChildren(System.Drawing.SizeF assigned) {
			// The base layout runs first so the keyboard and display sizes used for the history
			// height are current.
			base.UnadjustedArrangeChildren(assigned);
			var frame = historyFrame(assigned);
			IElement history = History;
			history.Arrange(frame);
		}
		public override string EqualsRightParenKeyText(EqualsRightParenKeyState state) {
			switch (state) {
				case EqualsRightParenKeyState.Equals:
					return "=";
				case EqualsRightParenKeyState.RightParen:
					return ")";
				case EqualsRightParenKeyState.Smiley:
					return "=)";
				default:
					return "=";
			}
		}
		public override ExpressionStyleSheet GetStyleSheet() {
			return StyleSheets.CalculatorCurrentExpression;
		}
	}
}

/*
 * A modal element that asks the user for a number, shown with the modal number keyboard. It holds
 * a prompt, a callback that takes a double for OK and a callback for cancel. Its size is capped at
 * 4.5 by 5.5 screen centimetres in portrait mode, and it adds a red debug button. Touch, measure
 * and state handling all defer to the base expression-with-keyboard element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	partial class DoubleInputModalElement : ExpressionWithKeyboardElement
	{
		public override KeyboardGroup WhichKeyboard => KeyboardGroups.ModalNumber;

		/// <summary>
		/// Starts from the black-on-white sheet and overrides only the horizontal alignment, which
		/// becomes left.
		/// </summary>
		public override IStyleSheet GetStyleSheet()
		{
			var ss = StyleSheets.BlackTextOnWhiteBackground.MutableCopyStyleSheet();
			ss.SetHorizontalAlignmentQ(HorizontalAlignmentEnum.Left);
			return ss;
		}

		/// <summary>
		/// This and the touch overrides below only forward to the base class and add no behaviour
		/// of their own.
		/// </summary>
		public override IExpressionUIState GetExpressionUIState(ICurrentExpressionContext context) => base.GetExpressionUIState(context);

		public override bool TouchesBegan(List<PointF> locationsOfSortedTouches) => base.TouchesBegan(locationsOfSortedTouches);

		public override bool TouchesMoved(List<PointF> locationsOfSortedTouches) => base.TouchesMoved(locationsOfSortedTouches);

		public override bool TouchesEnded(List<PointF> locationsOfSortedTouches) => base.TouchesEnded(locationsOfSortedTouches);

		public override bool AcceptsTouches() => base.AcceptsTouches();

		/// <summary>
		/// Stores the prompt and both callbacks, fixes portrait mode and the size caps, then
		/// creates the debug button with this element as its parent.
		/// </summary>
		public DoubleInputModalElement(IElement parent, ICurrentExpressionContext context, string directions, Action<double> ok, Action cancel) : base(parent, context)
		{
			Directions = directions;
			OKAction = ok;
			CancelAction = cancel;
			DisplayMode = DeviceDisplayMode.Portrait;
			MaxWidth = Screen.MainScreen.ScreenCM(4.5f);
			MaxHeight = Screen.MainScreen.ScreenCM(5.5f);
			ButtonModel dbm = new ButtonModel(AttributedStrings.CreateOrUpdate("Debug", CommonFonts.ProportionalFont(2), System.Drawing.Color.Red), null);
			var debugButton = ButtonElements.Create(this, dbm);
			DebugButton = debugButton;
		}

		/// <summary>
		/// What the user is asked to enter.
		/// </summary>
		public string Directions { get; set; }

		public Action<double> OKAction { get; set; }

		public Action CancelAction { get; set; }

		public ButtonElement DebugButton { get; set; }

		/// <summary>
		/// No operator key updating is done while this modal is open.
		/// </summary>
		public override OperatorKeyUpdater GetOperatorKeyUpdater() => OperatorKeyUpdaters.None;

		public override SizeF DoUnadjustedMeasure(SizeF internalAvailable) => base.DoUnadjustedMeasure(internalAvailable);

		/// <summary>
		/// The base arranges the display and keyboard first; the debug button is then arranged over
		/// the whole internal size.
		/// </summary>
		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			base.UnadjustedArrangeChildren(internalSize);
			DebugButton.Arrange(internalSize);
		}

		/// <summary>
		/// The default children are the display and then the keyboard, in that order.
		/// </summary>
		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			var display = Display;
			yield return (IElement)display;
			yield return Keyboard;
		}
	}
}

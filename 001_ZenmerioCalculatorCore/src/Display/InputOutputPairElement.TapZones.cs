/*
 * Builds a calculator history row from a list item: it takes the last input and output UI states,
 * applies the calculator input and output style sheets to them, keeps the history entry's
 * expression and answer, and creates two invisible tap-zone buttons. BindToHistoryContext then
 * routes a left tap to the stored input expression and a right tap to the stored answer. Arrange
 * places the left button over the leftmost quarter of the row and the right button over the
 * rightmost quarter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Splat;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Display
{
	internal partial class InputOutputPairElement
	{
		public InputOutputPairElement (InputOutputPairListItem ioPair) : this(null, ioPair)
		{
			// The `as` casts yield null when the list is empty or its last item is not an
			// AbstractExpressionUIState; `?.` also gives a null output when GetOutputs returns
			// null.
			var input = ioPair.Inputs.LastOrDefault () as AbstractExpressionUIState;
			var output = ioPair.GetOutputs (false)?.LastOrDefault () as AbstractExpressionUIState;

			var entry = ioPair.HistoryEntry;

			var tokens = entry.Expression;
			var answer = entry.Answer;

			var inputStyleSheet = StyleSheets.CalculatorInput;
			var outputStyleSheet = StyleSheets.CalculatorOutput;

			inputStyleSheet.Apply (input);
			outputStyleSheet.Apply (output);

			InputExpression = tokens;
			OutputWrapper = answer;

			Input = input;
			Output = output;

			// The buttons must exist before BindToHistoryContext runs, because binding assigns
			// PressAction on both LeftButton and RightButton.
			CreateChildren ();

		}

		public TokenExpression InputExpression{ get; set; }
		public IWrapper OutputWrapper{ get; set; }

		public TokenExpression OutputExpression {
			// The wrapper is converted on every read and nothing is cached, so the result follows
			// any later change to OutputWrapper.
			get {
				var answer = OutputWrapper;
				var expression = answer.ToTokenExpression ();
				return expression;
			}
		}

		public AbstractExpressionUIState Input{ get; set; }

		public AbstractExpressionUIState Output{ get; set; }

		public ButtonElement LeftButton{ get; set; }
		public ButtonElement RightButton{ get; set; }

		IElement _InputDrawingElement { get; set;}

		IElement _OutputDrawingElement { get; set; }

		public void LeftButtonPressed(DisplayHistoryContext context)
		{
			context.TappedLeft(InputExpression);
		}

		public void RightButtonPressed(DisplayHistoryContext context)
		{
			context.TappedRight (OutputWrapper);
		}

		public void CreateLeftButton ()
		{
			var button = ButtonElement.InvisibleButtonElement;
			LeftButton = button;
		}

		public void CreateRightButton ()
		{
			var button = ButtonElement.InvisibleButtonElement;
			RightButton = button;
		}

		public void CreateChildren()
		{
			CreateLeftButton ();
			CreateRightButton ();
		}

		/// <summary>
		/// The lambdas capture the context, so taps always reach the context bound most recently;
		/// binding again replaces both actions.
		/// </summary>
		public void BindToHistoryContext(DisplayHistoryContext context)
		{
			LeftButton.PressAction = () => {
				LeftButtonPressed(context);
			};
			RightButton.PressAction = () => {
				RightButtonPressed(context);
			};
		}

		/// <summary>
		/// Keeps the outer X, Y and Height and only narrows the width to a quarter: an outer frame
		/// 300 wide gives a button 75 wide.
		/// </summary>
		public RectangleF LeftButtonFrame(RectangleF outerFrame) {
			var frame = outerFrame;
			var desiredWidth = outerFrame.Width;
			var width = (desiredWidth / 4f).RoundToFloat ();
			frame.Width = width;
			return frame;
		}

		/// <summary>
		/// Uses the same quarter width, flush with the right edge: an outer frame at X = 10 and 300
		/// wide has Right = 310, so the button starts at 235.
		/// </summary>
		public RectangleF RightButtonFrame(RectangleF outerFrame) {
			var frame = LeftButtonFrame (outerFrame);
			var width = frame.Width;
			var x = outerFrame.Right - width;
			frame.X = x;
			return frame;
		}



		public override void Arrange (RectangleF available)
		{
			// The base pass sets the outer frame that the button frames are derived from, so it
			// has to run first. A row made with a parent has no tap-zone buttons (its tap
			// recognizer takes the taps).
			base.Arrange (available);
			var f = this.OuterFrame ();
			LeftButton?.Arrange (LeftButtonFrame (f));
			RightButton?.Arrange (RightButtonFrame (f));
			// The input and output are laid out against the full available width, not the outer
			// frame used for the buttons.
			ArrangeInputOutput (available.Width);
		}

		public void ReLayoutIfNeeded (RectangleF available)
		{
			// Only a width change forces a new layout; a height change with the same width keeps
			// the existing layout.
			if (HasLayout) {
				if (Arranged.Width == available.Width) {
					return;
				} else {
					ClearLayout ();
				}
			}
			Layout (available);
		}

		public PCLFont Font {
			get {
				var retVal = PCLFonts.InputOutputPairFont;
				return retVal;
			}
		}

	}
}

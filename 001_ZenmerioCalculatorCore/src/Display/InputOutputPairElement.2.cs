using System;
using System.Collections.Generic;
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
	/// <summary>
	/// A history row: the entered expression drawn above its result, with invisible tap zones on
	/// the left and right quarters to reuse the input or the output.
	/// </summary>
	public class InputOutputPairElement: BorderedElement
	{
		public InputOutputPairElement (InputOutputPairListItem ioPair)
		{
			var input = ioPair.Input;
			var output = ioPair.Output;

			var entry = ioPair.HistoryEntry;

			var tokens = entry.Expression;
			var answer = entry.Answer;

			var inputStyleSheet = StyleSheets.CalculatorInput;
			var outputStyleSheet = StyleSheets.CalculatorOutput;

			// The style sheets are applied to the list item's own UI states before they are
			// stored, so the drawing elements built later pick up the calculator input and output
			// styles.
			inputStyleSheet.Apply (input);
			outputStyleSheet.Apply (output);

			InputExpression = tokens;
			OutputWrapper = answer;

			Input = input;
			Output = output;

			// The tap zones exist from construction, but they do nothing until
			// BindToHistoryContext sets their press actions.
			CreateChildren ();

		}

		public TokenExpression InputExpression{ get; set; }
		public IWrapper OutputWrapper{ get; set; }

		/// <summary>
		/// This is rebuilt from OutputWrapper on every read and is not cached.
		/// </summary>
		public TokenExpression OutputExpression {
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

		/// <summary>
		/// Built lazily and kept; the cache is only filled here, so a later change to Input has no
		/// effect once this has been read.
		/// </summary>
		public IElement InputDrawingElement {
			get {
				if (_InputDrawingElement == null) {
					var tokens = Input;
						_InputDrawingElement = ExpressionElementFactories.DefaultExpressionContentElement (tokens);
					
				}

				return _InputDrawingElement;
			}

		}

		public IElement OutputDrawingElement {
			get {
				if (_OutputDrawingElement == null) {
					var state = Output;
					var isList = state.IsList;
					// A list result can be wider than the row, so it scrolls sideways; a single
					// value never scrolls.
					var scrollDirection = isList ? ScrollDirection.Horizontal : ScrollDirection.None;
					var unwrappedElement = ExpressionElementFactories.DefaultExpressionContentElement (state, null, scrollDirection);
					if (isList) {
						// If the factory returns something other than an ExpressionRowElement, row
						// is null and the wrapper gets built around null.
						var row = unwrappedElement as ExpressionRowElement;
						_OutputDrawingElement = new ExpressionElement<ExpressionRowElement> (row);
					}
					// Reached for non-list results, and for list results too if the wrapper was
					// not assigned.
					if (_OutputDrawingElement == null) { 
						_OutputDrawingElement = unwrappedElement;
					}
				}

				return _OutputDrawingElement;
			}
		}

		public override IEnumerable<IElement> GetDefaultChildren ()
		{

			var inputElement = InputDrawingElement;
			var outputElement = OutputDrawingElement;

			var leftButton = LeftButton;
			var rightButton = RightButton;

			// The buttons come after the expressions, so if children are hit-tested or drawn in
			// this order, the tap zones sit above the text.
			var lst = new List<IElement> { inputElement, outputElement, leftButton, rightButton };
			return lst;
		}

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
		/// Must be called before the buttons can do anything, because InvisibleButtonElement
		/// creates them with no press action. Calling it again replaces the earlier context.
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
		/// The zone is a quarter of the row width, rounded. For example, a 301-wide row gives
		/// 75.25, which becomes 75.
		/// </summary>
		public RectangleF LeftButtonFrame(RectangleF outerFrame) {
			var frame = outerFrame;
			var desiredWidth = outerFrame.Width;
			var width = (desiredWidth / 4f).RoundToFloat ();
			frame.Width = width;
			return frame;
		}

		/// <summary>
		/// This mirrors the left zone against the right edge. For example, a frame with X 0 and
		/// width 300 gives X 225 and width 75.
		/// </summary>
		public RectangleF RightButtonFrame(RectangleF outerFrame) {
			var frame = LeftButtonFrame (outerFrame);
			var width = frame.Width;
			var x = outerFrame.Right - width;
			frame.X = x;
			return frame;
		}


		void ArrangeInputOutput (float width)
		{
			var input = InputDrawingElement;
			var output = OutputDrawingElement;
			var inputHeight = input.Measured.Height;
			var outputHeight = output.Measured.Height;
			input.Arrange (new RectangleF ( 0, 0, width, inputHeight));
			// The output is placed directly below the input, so both need to be measured before
			// arranging.
			output.Arrange (new RectangleF (0, inputHeight, width, outputHeight));
		}



		public override void Arrange (RectangleF available)
		{
			// The base pass sets the outer frame that the button frames are derived from, so it
			// has to run first.
			base.Arrange (available);
			var f = this.OuterFrame ();
			LeftButton.Arrange (LeftButtonFrame (f));
			RightButton.Arrange (RightButtonFrame (f));
			ArrangeInputOutput (available.Width);
		}

		/// <summary>
		/// Layout is skipped only when the width is unchanged. A new width clears every cache,
		/// since the text wrap, and so the height, depends on the width.
		/// </summary>
		public void ReLayoutIfNeeded (RectangleF available)
		{
			if (HasLayout) {
				if (Arranged.Width == available.Width) {
					return;
				} else {
					ClearAllCaches ();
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



		public Color TextColor{ 
			get{
				var retVal = SettingsAdditions.CalculatorHistoryTextColor (Settings.S);
				return retVal;
			}
		}
		/// <summary>
		/// The colour always follows the current settings; the setter drops any value so that
		/// styling cannot override it.
		/// </summary>
		public override Color BackgroundColor {
			get {
				var retVal = SettingsAdditions.CalculatorHistoryBackgroundColor (Settings.S);
				return retVal;
			}
			set {
				//Ignore
			}
		}

		void MeasureInput (float width)
		{
			var input = InputDrawingElement;
			// Measuring is skipped once the element has a layout, so a later call with a different
			// width keeps the old size until the caches are cleared.
			if (input.HasLayout == false) {
				// Height is unbounded so the expression can wrap to as many lines as it needs.
				const float maxHeight = float.MaxValue;
				input.Measure (width, maxHeight);
			}
		}

		void MeasureOutput (float width)
		{
			var output = OutputDrawingElement;
			if (output.HasLayout == false) {
				const float maxHeight = float.MaxValue;
				output.Measure (width, maxHeight);
			}
		}

		public float InputHeight (float width){
			MeasureInput (width);
			var input = InputDrawingElement;
			var retVal = input.Measured.Height;
			return retVal;
		}

		public float OutputHeight(float width){
			MeasureOutput(width);
			return OutputDrawingElement.Measured.Height;
		}

		public float ContentHeight(float width){

			var inputHeight = InputHeight (width);
			var outputHeight = OutputHeight (width);

			var h = inputHeight + outputHeight;
			return h;
		}

		public float ContentY {
			get {
				var outerHeight = this.InternalArrangedHeight ();
				var width = this.InternalArrangedWidth ();
				var h = ContentHeight (width);
				var y = (outerHeight - h) / 2f;
				// Throws when the content is taller than the arranged height, meaning the row was
				// arranged smaller than it measured.
				if (y < 0) {
					throw new InvalidOperationException ();
				}
				return y;
			}
		}

		public override void MeasureChildren (System.Drawing.SizeF available)
		{
			var desiredWidth = available.Width;
			// The same quarter-width rule as LeftButtonFrame, so the measured and arranged zone
			// sizes agree.
			var buttonWidth = (desiredWidth / 4f).RoundToFloat();
			var buttonHeight = available.Height;

			var childAvailable = new SizeF (buttonWidth, buttonHeight);
			LeftButton.Measure (childAvailable);
			RightButton.Measure (childAvailable);
			var width = available.Width;
			MeasureInput (width);
			MeasureOutput (width);

		}

		public override SizeL DoUnadjustedMeasure (System.Drawing.SizeF available)
		{
			MeasureChildren (available);
			var width = available.Width;
			var inputHeight = InputHeight (width);
			var outputHeight = OutputHeight (width);
			var h = inputHeight + outputHeight;
			// The height is input plus output with no padding added here; the width is whatever
			// was offered.
			var size = new SizeL (width, h);
			return size;
		}

	}
}

/*
 * Lays out one polynomial term as a horizontally scrolling expression editor followed by a
 * PowerElement that shows nothing, "x" or "x" with an exponent, chosen by degree. CreateChildren
 * must run before measuring or arranging, because those steps dereference both children. The power
 * part is measured with the full available size. The expression's width is capped at four times
 * the solver font's point size. On arrange, the expression is centred vertically at the left, and
 * the power element is placed right after it with matching bottoms. Taps on the expression content
 * invoke the stored single-press action.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using static Zenmerio.Common.FloatAdditions;
using System.Drawing;
using Newtonsoft.Json;
using Zenmerio.Common.Graphics.Expressions;
using static Zenmerio.Calculator.Core.CalculatorStyleSheets;
using static Zenmerio.Calculator.Core.Graphics.CalculatorFonts;
using static Zenmerio.Calculator.Core.Graphics.ExpressionTouchHandlings;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Gestures;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Calculator.Core
{
	internal partial class MonomialElement : BorderedElement, IGestureRecognizerListener, IGetNativeObject
	{
		public IStyleSheet GetStyleSheet()
		{
			return Monomial;
		}

		public void Update(IExpressionUIState state, InvalidationTime invalidate)
		{
			// The monomial style sheet is applied to the state first, so the expression element
			// updates from styled state.
			GetStyleSheet().Apply(state);
			ExpressionElement.Update(state, invalidate);
		}

		public IExpressionUIState GetExpressionUIState()
		{
			// A null ExpressionElement gives null here; otherwise the object must implement
			// IGetExpressionUIState for the cast to succeed.
			return ((IGetExpressionUIState)ExpressionElement)?.GetExpressionUIState();
		}

		public RectangleF GetCursorFrame(bool adjustForMyPadding)
		{
			return RectangleFAdditions.NaN;
		}

		public void LayoutCursor() 
		{
		}


		public void UpdateEditing(bool editing)
		{
			var expressionUIState = GetExpressionUIState();
			if (AnyType.ReturningNullCheck(expressionUIState))
			{
				// Editing is set at every level of the state, then the element is updated
				// immediately so the style and the expression reflect it.
				expressionUIState.SetEditingAtAnyLevel(editing);
				InvalidationTime invalidate = InvalidationTimes.Now;
				this.Update(expressionUIState, invalidate);
			}
		}


		public void CreateExpressionElement(ICurrentExpressionContext context, bool editing)
		{
			// The empty state is styled before the element is built, so the new element starts
			// with monomial styling.
			var state = TextExpressionUIStates.CreateEmpty(editing);
			GetStyleSheet().Apply(state);

			var element = ExpressionElementFactories.ScrollingExpressionElement(this, state, context, ScrollDirection.Horizontal, CopyPasteOnly);
			// This element is the tap listener, so GestureRecognizerChangedState runs the
			// single-press action.
			element.ContentElement.AdditionalTouchHandlers.Add(new TapGestureRecognizer(this));
			this.ExpressionElement = element;
		}

		private void CreatePowerElement(int degree)
		{
			string baseString, exponentString;
			// Degree 0 gives an empty base and exponent (a constant term), and 1 gives "x" alone.
			// Any other value, such as 3 or -2, gives "x" with that number as the exponent.
			switch (degree)
			{
				case 0:
					baseString = "";
					exponentString = "";
					break;
				case 1:
					baseString = "x";
					exponentString = "";
					break;
				default:
					baseString = "x";
					exponentString = degree.ToString();
					break;
			}
			// Only the base gets a font; PowerElement derives the exponent's font from it.
			var attributedBaseString = new AttributedString(baseString, PolynomialSolverFont(), Color.Black);
			var powerElement = new PowerElement(this, attributedBaseString, exponentString);
			PowerElement = powerElement;
		}

		private float GetExpressionWidth()
		{
			// For example, a 20-point font caps the expression width at 80.
			return GetExpressionFontSize() * 4;
		}


		public override void MeasureChildren(SizeF available)
		{
			var powerElement = PowerElement;
			var expressionElement = ExpressionElement;
			powerElement.Measure(available);
			var maxExpressionWidth = GetExpressionWidth();
			var possiblyConstrainedSize = new SizeF(maxExpressionWidth, available.Height);
			// Only the width is constrained; the height stays as available.
			expressionElement.Measure(possiblyConstrainedSize);
		}

		public void CreateChildren(ICurrentExpressionContext context, int degree, bool editing)
		{
			CreatePowerElement(degree);
			CreateExpressionElement(context, editing);
		}

		public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
		{
			var powerElementSize = PowerElement.Measured;
			var expressionElementSize = ExpressionElement.Measured;
			// The reported size comes from the two children's measured sizes, which are placed
			// side by side on arrange.
			return SizeFAdditions.CombineInRow(powerElementSize, expressionElementSize);
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			IElement powerElement = PowerElement;
			IElement expressionElement = ExpressionElement;
			return new List<IElement> { powerElement, expressionElement };
		}

		private RectangleF ExpressionFrame
		{
			get
			{
				// The height comes from the arranged size, while the width and height of the frame
				// come from the expression's measured size.
				var retVal = Arranged.Size;
				var mySizeHeight = retVal.Height;
				var expressionSize = ExpressionElement.Measured;
				var expressionWidth = expressionSize.Width;
				var expressionHeight = expressionSize.Height;
				// For example, an arranged height of 50 and an expression height of 30 give a
				// rounded top offset of 10.
				var topOffset = ((mySizeHeight - expressionHeight) / 2).RoundToFloat();
				var retval = new RectangleF(0, topOffset, expressionWidth, expressionHeight);
				return retval;
			}
		}

		private RectangleF PowerFrame
		{
			get
			{
				var expressionFrame = ExpressionFrame;
				var expressionRight = expressionFrame.Right;
				var powerSize = PowerElement.Measured;
				var powerWidth = powerSize.Width;
				var powerHeight = powerSize.Height;
				var expressionBottom = expressionFrame.Bottom;
				// Bottom alignment: with an expression frame at y 10 and height 30 (bottom 40), a
				// power height of 24 gives a top of 16, and x starts at the expression's right
				// edge.
				var powerTop = expressionBottom - powerHeight;
				var retval = new RectangleF(expressionRight, powerTop, powerWidth, powerHeight);
				return retval;
			}
		}


		protected override void ArrangeChildrenIfPossible()
		{
			var expressionElement = ExpressionElement;
			var expressionFrame = ExpressionFrame;
			expressionElement.Arrange(expressionFrame);

			var powerElement = PowerElement;
			// PowerFrame is computed from ExpressionFrame, so both use the same arranged height.
			var powerFrame = PowerFrame;
			powerElement.Arrange(powerFrame);
		}

		public float GetExpressionFontSize()
		{
			return PolynomialSolverFont().GetPointSize();
		}

		public override void Arrange(RectangleF assigned)
		{
			base.Arrange(assigned);
		}

		public TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation)
		{
			// No touch location maps to a cursor position in this element.
			return TouchToCursorInfos.None();
		}

		private Action _SinglePressAction;

		public void SetSinglePressAction(Action action)
		{
			// Replaces any earlier action; only one is kept.
			_SinglePressAction = action;
		}

		public void GestureRecognizerChangedState(GestureRecognizer recognizer)
		{
			// Runs on every state change the recognizer reports, without checking which recognizer
			// or state it is.
			_SinglePressAction();
		}
	}
}

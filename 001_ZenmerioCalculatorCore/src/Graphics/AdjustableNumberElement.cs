/*
 * A stepper control that shows a number with a plus button and a minus button stacked on its right
 * edge. Each tap calls ChangeValue, which updates the value held in the
 * AdjustableNumberExpressionUIState, runs ValueChanged and requests a redraw. Layout uses the
 * fixed SizingText rather than the current value, so the element's size and text box stay the same
 * as the number changes. LocalDraw then draws the state's display string inside that box.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Nailing;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{
	public partial class AdjustableNumberElement : ExpressionContentElement, IDrawerElement<AdjustableNumberExpressionUIState>
	{
		/// <summary>
		/// Holds the previous result of SizingAttributedText, which is passed back to
		/// AttributedStrings.CreateOrUpdate on the next call.
		/// </summary>
		AttributedString _CacheSizingText;
		/// <summary>
		/// Holds the previous result of AttributedDisplayText, passed back to CreateOrUpdate in the
		/// same way as _CacheSizingText.
		/// </summary>
		AttributedString _CacheAttributedDisplayText;
		public ButtonElement PlusButton { get; set; }
		public ButtonElement MinusButton { get; set; }
		/// <summary>
		/// Runs after each plus or minus tap, once the model holds the new value.
		/// </summary>
		public System.Action ValueChanged { get; set; }
		public ThicknessF TextPadding { get; set; } = new ThicknessF(4);
		public CommonFont TextFont { get; set; } = CommonFonts.ProportionalFont(1.3f);
		/// <summary>
		/// The widest text the value shows, e.g. "00.00"; the element is measured with it.
		/// </summary>
		public string SizingText { get; set; } = "00.00";
		public AdjustableNumberElement(IElement parent, AdjustableNumberExpressionUIState state) : base(parent, state, null)
		{
			// The buttons must exist before layout, because DoGetDefaultChildren and the measure
			// and arrange methods read them without null checks.
			CreateButtons();
		}
		AdjustableNumberExpressionUIState GetAdjustableNumberExpressionUIState()
		{
			return GetExpressionUIState() as AdjustableNumberExpressionUIState;
		}
		public override float GetMinAscent()
		{
			return float.NaN;
		}
		public override float GetMinDescent()
		{
			return float.NaN;
		}
		public AttributedString SizingAttributedText()
		{
			var text = SizingText;
			var font = TextFont;
			// The sizing text is always drawn in white, since it is only measured and never shown.
			var result = AttributedStrings.CreateOrUpdate(text, font, Color.White, _CacheSizingText);
			_CacheSizingText = result;
			return result;
		}
		public AttributedString AttributedDisplayText()
		{
			var text = DisplayText();
			var font = TextFont;
			// Unlike the sizing text, the shown text takes its colour from the style sheet.
			var textColor = this.GetTextColorViaSS();
			var result = AttributedStrings.CreateOrUpdate(text, font, textColor, _CacheAttributedDisplayText);
			_CacheAttributedDisplayText = result;
			return result;
		}
		public void ChangeValue(int delta)
		{
			// The model is changed before the callback runs, so ValueChanged reads the new value.
			GetAdjustableNumberExpressionUIState().ChangeModelValue(delta);
			ValueChanged.SafeInvoke();
			// Only a redraw is requested, because the measured size depends on SizingText and not
			// on the value.
			Invalidate(Zenmerio.Common.Graphics.InvalidationType.Draw);
		}
		public double DisplayedValue()
		{
			return GetAdjustableNumberExpressionUIState().GetValue();
		}
		public string DisplayText()
		{
			return GetAdjustableNumberExpressionUIState().GetDisplayString();
		}
		public void CreateButtons()
		{
			var plusButtonModel = SpecificButtonModels.Increment(n => ChangeValue(n));
			var minusButtonModel = SpecificButtonModels.Decrement(n => ChangeValue(n));
			var fontSize = plusButtonModel.AttributedText.GetFont().GetPointSize();
			// Ignores its argument and always asks for the image version nearest a width of 1.6
			// times the button font size in device pixels. For example, a 12 pt font on a 2x
			// screen gives 38.4.
			IImageVersionElementErrorFinder ErrorFinderGetter(float x)
			{
				return ImageVersionErrorFinders.NearestWidth(fontSize * 1.6f * Screen.MainScreen.Scale);
			}
			plusButtonModel.ImageVersionErrorFinderGetter = ErrorFinderGetter;
			minusButtonModel.ImageVersionErrorFinderGetter = ErrorFinderGetter;
			PlusButton = ButtonElements.MeasureViaImage(this, plusButtonModel);
			MinusButton = ButtonElements.MeasureViaImage(this, minusButtonModel);
		}
		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			yield return PlusButton;
			yield return MinusButton;
		}
		public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
		{
			// Only the plus button's width is used, so both buttons are expected to be equally
			// wide.
			var buttonWidth = PlusButton.Measured.Width;
			var buttonHeights = PlusButton.Measured.Height + MinusButton.Measured.Height;
			var textWidth = TextSizing.Current.BoundingWidth(SizingAttributedText());
			var textPaddingWidth = (float)TextPadding.LinearWidth();
			// For example, 30 for the button plus 50 for the text plus 8 for the padding gives 88.
			// The height is the two button heights added together.
			var width = buttonWidth + textWidth + textPaddingWidth;
			return new SizeF(width, buttonHeights);
		}
		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			var plusSize = PlusButton.Measured;
			var minusSize = MinusButton.Measured;
			// X nails of 1 pin the plus button to the right edge, and Y nails of 0 pin it to the
			// top. The minus button below uses Y nails of 1, which pin it to the bottom.
			var plusRect = internalSize.RectangleWithNail(plusSize, nailOuterX: 1.0f, nailOuterY: 0, nailInnerX: 1.0f, nailInnerY: 0);
			var minusRect = internalSize.RectangleWithNail(minusSize, nailOuterX: 1.0f, nailOuterY: 1.0f, nailInnerX: 1.0f, nailInnerY: 1.0f);
			PlusButton.Arrange(plusRect);
			MinusButton.Arrange(minusRect);
		}
		public RectangleF GetTextRect()
		{
			var attributedText = SizingAttributedText();
			var textSize = TextSizing.Current.BoundingSize(attributedText);
			// Centres the text vertically. For example, an arranged height of 40 and a text height
			// of 16 give an offset of 12.
			var offsetY = (Arranged.Height - textSize.Height) / 2;
			// The box is as wide as the sizing text, so a display string longer than SizingText
			// can run past it.
			return new RectangleF((float)TextPadding.Left, offsetY, textSize.Width, textSize.Height);
		}
		public override void LocalDraw(GraphicsContext g)
		{
			var textRect = GetTextRect();
			var foregroundText = AttributedDisplayText();
			g.DrawTextFoo(foregroundText, textRect);
		}
		AdjustableNumberExpressionUIState IDrawerElement<AdjustableNumberExpressionUIState>.GetSpecificDrawerModel()
		{
			return GetAdjustableNumberExpressionUIState();
		}
		public override TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation)
		{
			// Touches on this element never place a text cursor.
			return TouchToCursorInfos.None();
		}
		public override RectangleF GetCursorFrame(bool adjustForMyPadding)
		{
			return RectangleFAdditions.NaN;
		}
		public override bool CanUpdate(IExpressionUIState state)
		{
			return state is AdjustableNumberExpressionUIState;
		}
		public override void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate)
		{
			switch (state)
			{
				// Only a state of the matching type is adopted, which agrees with CanUpdate. Any
				// other state is ignored.
				case AdjustableNumberExpressionUIState equationState:
					ExpressionUIState = state;
					break;
				default:
					break;
			}
		}
	}
}

/*
 * Draws a list row with a black main text and a hint line beneath it, the pair centred vertically
 * in the row. Padding is set once at construction: top and bottom come from the text font's point
 * size, and left and right come from the platform base font size. The width available for text is
 * the row width minus horizontal padding and a reserved accessory width of three times the text
 * point size. Measuring, positioning and drawing all recompute the text and hint heights from that
 * width. The binding and strategy hooks are empty virtuals for subclasses.
 */
using System;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class TextWithHintElement : BorderedElement, ITextWithHintElement, IGetNativeScrollOffset
	{
		/// <summary>
		/// The top and bottom proportions multiply the text font's point size; the left and right
		/// proportions multiply the platform base font size.
		/// </summary>
		public const float topMarginProportion = 0.5f;
		public const float bottomMarginProportion = 0.5f;
		public const float LeftMarginProportion = 1.26f;
		public const float RightMarginProportion = 1.26f;

		public TextWithHintElement (string text, string hint) : this(new TextWithHint(text, hint))
		{
		}

		public TextWithHintElement(TextWithHint twh) : base(null) {
			TextWithHint = twh;
			// Padding is evaluated once, here, with the default text font; setting TextFont later
			// does not recompute it.
			SetPadding(computePadding);


		}

		public TextWithHint TextWithHint{ get; set; }

		public string Text{
			get {
				var twh = TextWithHint;
				var retVal = twh.Text;
				return retVal;
			}
		}

		public string Hint{
			get {
				var twh = TextWithHint;
				var retVal = twh.Hint;
				return retVal;
			}
		}

		private ThicknessF computePadding {
			get
			{
				var textFont = TextFont;
				var pixelTextHeight = textFont.GetPointSize();

				var baseFontPointSize = WJOperatingSystem.Current.BaseFontSize();
				const float rr = LeftMarginProportion;
				const float ll = RightMarginProportion;
				const float bb = bottomMarginProportion;
				const float tt = topMarginProportion;
				// For example, a base font size of 16 gives left and right padding of 20.16, and a
				// 14-point text font gives top and bottom padding of 7.
				var right = baseFontPointSize * rr;
				var left = baseFontPointSize * ll;
				var bottom = pixelTextHeight * bb;
				var top = pixelTextHeight * tt;
				var t = new ThicknessF (left: left, right: right, top: top, bottom: bottom);
				return t;
			}
		}

		CommonFont _TextFontOverride { get; set; }
		CommonFont _HintFontOverride { get; set; }
		public CommonFont TextFont {
			get { 
				// A null override falls back to the default font, fetched again on each read.
				var retVal = _TextFontOverride ?? CommonFonts.TextFont();
				return retVal;
			}
			set {
				_TextFontOverride = value;
			}
		}
		public CommonFont HintFont {
			get { 
				var retVal = _HintFontOverride ?? CommonFonts.HintFont();
				return retVal;
			}
			set {
				_HintFontOverride = value;
			}
		}


		public AttributedString AttributedText{
			get{
				var text = Text;
				var font = TextFont;
				var color = Color.Black;
				// A new AttributedString is built on every read from the current text and font.
				var attributedString = new AttributedString (text, font, color);
				return attributedString;
			}
		}

		public Color HintColor{
			get{
				return Color.FromArgb (25, 25, 25);
			}
		}

		public AttributedString AttributedHint{
			get{
				var text = Hint;
				var font = HintFont;
				var color = HintColor;
				var attributedString = new AttributedString (text, font, color);
				return attributedString;
			}
		}

		public float MaxAccessoryWidth {
			get {
				var textSize = TextFont.GetPointSize();
				// A 14-point text font reserves 42 units for an accessory.
				var retVal = textSize * 3;
				return retVal;
			}
		}

		public LinearMeasure MaxTextWidth(float totalWidthIncludingPadding){
			var horizontalPadding = GetPadding().LinearWidth ();
			var accessoryWidth = MaxAccessoryWidth;
			// Example: total width 320, horizontal padding 40.32 and accessory 42 leave 237.68. A
			// row too narrow to hold the padding plus the accessory throws
			// InvalidOperationException.
			var maxTextWidth = totalWidthIncludingPadding - horizontalPadding - accessoryWidth;
			if (maxTextWidth < 0) {
				throw new InvalidOperationException ();
			}
			return maxTextWidth;
		}

		public float TextHeight(float maxTextWidth){
			var attributedText = this.AttributedText;
			var h = WJOperatingSystem.TS.BoundingHeight (attributedText, false, maxTextWidth);
			return h;
		}

		public float HintHeight(float maxHintWidth){
			var attributedText = this.AttributedHint;
			var h = WJOperatingSystem.TS.BoundingHeight (attributedText, false, maxHintWidth);
			return h;
		}

		public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren (System.Drawing.SizeF internalAvailable)
		{
			var totalWidth = internalAvailable.Width;
			var maxTextWidth = MaxTextWidth (totalWidth);
			var textHeight = TextHeight (maxTextWidth);
			// The hint is wrapped to the same width as the text. The measured height excludes
			// padding, because the base class handles internal sizes.
			var hintHeight = HintHeight (maxTextWidth);
			var totalHeight = textHeight + hintHeight;
			var size = new SizeF (totalWidth, totalHeight);
			return size;
		}

		public float ContentAndMarginHeight(float width){
			var maxTextWidth = MaxTextWidth (width);
			var textHeight = TextHeight (maxTextWidth);
			var hintHeight = HintHeight (maxTextWidth);
			// Unlike the measure override, this total includes vertical padding, giving the full
			// row height needed for a width.
			var vertPadding = GetPadding().LinearHeight ();
			var total = textHeight + hintHeight + vertPadding;
			return total;
		}

		public float ContentY ()
		{
			var arrangedWidth = Arranged.Width;
			var maxTextWidth = MaxTextWidth (arrangedWidth);
			var arrangedHeight = this.InternalArrangedHeight ();
			var textHeight = TextHeight (maxTextWidth);
			var hintHeight = HintHeight (maxTextWidth);
			var contentHeight = textHeight + hintHeight;
			// This centres the text-and-hint block in the internal height: a height of 60 with
			// content 40 starts the block at 10. The value goes negative when the content is
			// taller than the row.
			var ret = (arrangedHeight - contentHeight) / 2f;
			return ret;
		}

		public float TextY(){
			var contentY = ContentY ();
			var textFont = TextFont;
			var ascent = TextSizingAdditions.Ascent (WJOperatingSystem.TS, textFont);
			// The text is placed at the top of the block plus the text font's ascent.
			var ret = contentY + ascent;
			return ret;
		}

		public float HintY(){
			var arrangedWidth = Arranged.Width;
			var contentY = ContentY ();
			var maxTextWidth = MaxTextWidth (arrangedWidth);
			var textHeight = TextHeight (maxTextWidth);
			var hintFont = HintFont;
			var ascent = TextSizingAdditions.Ascent (WJOperatingSystem.TS, hintFont);
			// The hint sits below the full wrapped text height, offset by the hint font's own
			// ascent.
			var ret = contentY + textHeight + ascent;
			return ret;
		}

		/// <summary>
		/// Draws in content coordinates: the padding has already been applied to the context.
		/// </summary>
		public override void LocalDraw (GraphicsContext g)
		{
			base.LocalDraw (g);
			var arrangedWidth = Arranged.Width;
			var attributedText = AttributedText;
			var attributedHint = AttributedHint;
			var maxTextWidth = MaxTextWidth (arrangedWidth);
			var textY = TextY ();
			var hintY = HintY ();
			// Both lines start at the content left edge and wrap to the same maximum width
			// computed for measuring.
			g.DrawTextXY (attributedText, x: 0f, y: textY, maxWidth: maxTextWidth);
			g.DrawTextXY (attributedHint, x: 0f, y: hintY, maxWidth: maxTextWidth);
		}

		/// <summary>
		/// A plain text-with-hint row has no accessory to bind; subclasses with one override this.
		/// </summary>
		public virtual void BindAccessory (IAccessoryBindingTarget target, int index)
		{
		}

		public virtual void BindSelectItem (ISelectItem target, int index)
		{
		}

		public virtual void RequestArrangeStrategy (IChildArrangeStrategy strategy)
		{
		}

		public virtual void RequestMeasureStrategy (MeasureStrategy strategy)
		{
		}

		public override string ToString ()
		{
			var txt = Text;
			var hin = Hint;
			// Gives a readable label made of the text and the hint.
			var str = "TextWithHint " + txt + " " + hin;
			return str;
		}

	}
}

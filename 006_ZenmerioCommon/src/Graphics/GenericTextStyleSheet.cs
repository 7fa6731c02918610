/*
 * Fixed text style. Colors come from the constructor and the font is the common text font at the
 * requested scale. Text is aligned right and centered vertically, and vertical padding scales with
 * the font size.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public class GenericTextStyleSheet : StyleSheet
	{
		protected Color _BackgroundColor
		{
			get; set;
		}

		protected Color _TextColor
		{
			get; set;
		}

		public GenericTextStyleSheet(Color textColor, Color backgroundColor)
		{
			_BackgroundColor = backgroundColor;
			_TextColor = textColor;	
		}

		public override Color? GetBackgroundColorQ(IStylable target, IStylable provider) => (Color?)_BackgroundColor;

		public override Color? GetTextColorQ(IStylable target, IStylable provider) => (Color?)_TextColor;

		public override CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN)
		{
			return CommonFonts.TextFont(scale);
		}

		public override ThicknessF GetPaddingQ(IStylable target, IStylable provider)
		{
			// The font is fetched with the default NaN scale, so padding follows the unscaled
			// font. For a 10-point font, 0.2 × 10 = 2, which gives 2 on top and bottom and 0 on
			// the sides.
			var font = GetFontQ(target, provider);
			var topAndBottom = (0.2f * font.GetPointSize()).RoundToFloat();
			return new ThicknessF(0, topAndBottom, 0, topAndBottom);
		}

		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider)
		{
			return HorizontalAlignmentEnum.Right;
		}

		public override VerticalAlignmentEnum? GetVerticalAlignmentQ(IStylable target, IStylable provider)
		{
			return VerticalAlignmentEnum.Center;
		}
	}
}

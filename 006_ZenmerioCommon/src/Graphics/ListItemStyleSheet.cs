/*
 * Style for list rows: left-aligned, vertically centered black text on white in the common text
 * font, with padding built by ProportionalThicknessIN.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public class ListItemStyleSheet : StyleSheet
	{
		public static ThicknessF SettingsElementPaddingWithDY(float dy)
		{
			// The sides are fixed at 0.1 and top and bottom take dy; the default
			// SettingsElementPadding uses dy = 0.02.
			var paddX = 0.1f;
			return ThicknessF.ProportionalThicknessIN(paddX, dy, paddX, dy);
		}

		public override float GetSingleLineTextShrinkRatio(IStylable target, IStylable provider) => .8f;

		public static ThicknessF SettingsElementPadding => SettingsElementPaddingWithDY(0.02f);

		public static ThicknessF FixedWidthElementPairPadding(ListView.AccessoryType accessory) 
		{
			// With dy = 0 the result has no vertical padding. The right side is also cleared
			// unless the accessory is None or
			// WJOperatingSystem.Current.WantsCustomIconsOnListViewRows returns true for it.
			var dy = SettingsElementPaddingWithDY(0);
			if ((accessory == ListView.AccessoryType.None || WJOperatingSystem.Current.WantsCustomIconsOnListViewRows(accessory)))
			{
				//then don't do anything
			}
			else
			{
				dy.Right = 0;
			}
			return dy;
		}

		public override ThicknessF GetPaddingQ(IStylable target, IStylable provider) => SettingsElementPadding;

		public override Color? GetBackgroundColorQ(IStylable target, IStylable provider) => Color.White;

		public override Color? GetTextColorQ(IStylable target, IStylable provider) => Color.Black;

		public override CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN)
		{
			return CommonFonts.TextFont(scale);
		}

		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider)
		{
			return HorizontalAlignmentEnum.Left;
		}

		public override VerticalAlignmentEnum? GetVerticalAlignmentQ(IStylable target, IStylable provider)
		{
			return VerticalAlignmentEnum.Center;
		}
	}
}

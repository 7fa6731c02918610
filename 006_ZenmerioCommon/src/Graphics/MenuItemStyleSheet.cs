/*
 * Menu item style. Colors come from the constructor, but the menu font, 0.1 by 0.1 proportional
 * padding and centered horizontal alignment replace the GenericTextStyleSheet values; vertical
 * alignment stays centered.
 */
namespace Zenmerio.Common.Graphics
{
	public class MenuItemStyleSheet : GenericTextStyleSheet
	{
		public MenuItemStyleSheet(System.Drawing.Color fg, System.Drawing.Color bg) : base(fg, bg)
		{
		}

		public override CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN)
		{
			return CommonFonts.Menu(true, scale);
		}

		public override ThicknessF GetPaddingQ(IStylable target, IStylable provider)
		{
			return ThicknessF.ProportionalThicknessCM(0.1f, 0.1f);
		}

		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider)
		{
			return HorizontalAlignmentEnum.Center;
		}
	}
}

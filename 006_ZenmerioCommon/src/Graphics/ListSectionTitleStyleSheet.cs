using System;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// Style for list section titles. It is left-aligned like list items, but uses 0.1 proportional
    /// padding from ProportionalThicknessCM, an opaque light gray background (222, 222, 225) and
    /// the settings section title font at the requested scale; all other values come from
    /// ListItemStyleSheet.
    /// </summary>
    class ListSectionTitleStyleSheet : ListItemStyleSheet
	{
		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider)
		{
			return HorizontalAlignmentEnum.Left;
		}

		public override ThicknessF GetPaddingQ(IStylable target, IStylable provider)
		{
			return ThicknessF.ProportionalThicknessCM(0.1f);
		}

		public override System.Nullable<System.Drawing.Color> GetBackgroundColorQ(IStylable target, IStylable provider)
		{
			return System.Drawing.Color.FromArgb(255, 222, 222, 225);
		}

		public override CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN)
		{
			return CommonFonts.SettingsSectionTitleFont(scale);
		}
	}
}

/*
 * Copies an element's resolved style onto an AttributedString, and offers small helpers for
 * magnifying, copying and bulk-applying style sheets.
 */
using Zenmerio.Calculator.Core;
namespace Zenmerio.Common.Graphics
{
	public static class IStyleSheetAdditions
	{
		public static void ApplyStyleToAttributedString(this IStylable stylable, IStylable provider, AttributedString s, bool overWriteExistingValues = false)
		{
			var sheet = stylable.GetStyleSheet();
			// Alignment is read from the element's own sheet only, without the parent walk; with
			// no sheet, both values are null.
			var horizontal = sheet?.GetHorizontalAlignmentQ(stylable, provider);
			var vertical = sheet?.GetVerticalAlignmentQ(stylable, provider);
			s.SetHorizontalAlignmentQ(horizontal, overWriteExistingValues);
			s.SetVerticalAlignmentQ(vertical, overWriteExistingValues);
			// The font is replaced only when overwriting, or when the existing base font is
			// missing or not sane. The text color, by contrast, is always overwritten, whatever
			// the flag says.
			if (overWriteExistingValues || (s.BaseFont == null || !s.BaseFont.IsSane()))
			{
				s.BaseFont = stylable.GetFontViaSS();
			}
			s.Color = stylable.GetTextColorViaSS();
		}

		public static void ApplyStyleToAttributedString(this IStylable stylable, AttributedString s, bool overWriteExistingValues = false) => stylable.ApplyStyleToAttributedString(stylable, s, overWriteExistingValues);

		public static IStyleSheet Magnified(this IStyleSheet sheet, float scale, MagnifiedStyleSheet recycleMe = null) => StyleSheets.Magnifying(scale, sheet, recycleMe);

		public static IMutableStyleSheet MutableCopyStyleSheet(this IStyleSheet sheet) => StyleSheets.MutableCopy(sheet);

		public static void ApplyAll<T>(this IStyleSheet sheet, System.Collections.Generic.IEnumerable<T> enumerable)
			where T : IStylable
		{
			foreach (var thing in enumerable)
			{
				sheet.Apply(thing);
			}
		}
	}
}

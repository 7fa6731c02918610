/*
 * Abstract style sheet whose lookups all return null: alignments, ghosted text and its colour,
 * background, font, line break mode, padding and text colour. A subclass overrides only the
 * lookups it supplies and inherits null for the rest, as PaddingStyleSheet does for padding.
 */
using System.Drawing;
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Graphics
{
	internal abstract class EmptyStyleSheet : StyleSheet
	{
		protected EmptyStyleSheet()
		{
		}
		
		public override VerticalAlignmentEnum? GetVerticalAlignmentQ(IStylable target)
		{
			return null;
		}
		
		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target)
		{
			return null;
		}
		
		public override string GetGhostedText(IStylable target)
		{
			return null;
		}
		
		public override Color? GetGhostedTextColorQ(IStylable target)
		{
			return null;
		}

		public override Color? GetBackgroundColorQ(IStylable target)
		{
			return null;
		}
		
		/// <summary>
		/// The scale argument is ignored; the result is null for any scale, including the default
		/// NaN.
		/// </summary>
		public override CoreFont GetFontQ(IStylable target, float scale = float.NaN)
		{
			return null;
		}
		
		public override LineBreakMode? GetLineBreakModeQ(IStylable target)
		{
			return null;
		}
		
		public override ThicknessF? GetPaddingQ(IStylable target) 
		{
			return null;
		}
		
		public override Color? GetTextColorQ(IStylable target)
		{
			return null;
		}
	}
}

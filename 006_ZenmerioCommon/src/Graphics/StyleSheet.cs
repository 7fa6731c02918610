/*
 * Base for all the sheets shown here. The core getters are abstract, while these have defaults
 * that subclasses can override: shrink ratio 0.8, gray ghosted text color, empty ghosted text, not
 * last resort and not mutable.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public abstract class StyleSheet : IStyleSheet
	{
		public abstract HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider);

		public abstract VerticalAlignmentEnum? GetVerticalAlignmentQ(IStylable target, IStylable provider);

		public abstract Color? GetBackgroundColorQ(IStylable target, IStylable provider);

		public abstract CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN);

		public abstract Color? GetTextColorQ(IStylable target, IStylable provider);

		public virtual float GetSingleLineTextShrinkRatio(IStylable target, IStylable provider) => .8f;

		public abstract ThicknessF GetPaddingQ(IStylable target, IStylable provider);

		public virtual Color? GetGhostedTextColorQ(IStylable target, IStylable provider) => Color.Gray;

		public virtual string GetGhostedText(IStylable target, IStylable provider) => "";

		public virtual bool IsLastResort() => false;

		/// <summary>
		/// Applying only assigns this same instance to the target, so every target given the sheet
		/// shares it.
		/// </summary>
		public virtual void Apply(IStylable target)
		{
			target.SetStyleSheet(this);
		}

		public virtual bool IsMutable()
		{
			return false;
		}
	}
}

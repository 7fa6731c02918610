/*
 * Provides the read side of a chained style sheet. Each getter maps every child sheet to one
 * property and hands the ordered results to Coalesce, together with the value that marks "unset":
 * null, or a NaN thickness for padding. Subclasses only supply the child list through
 * GetChildSheets. The chain reports itself as immutable, so writes go through GetMutableChild or
 * through a new wrapping chain.
 */
using System.Collections.Generic;
using System.Drawing;

using static Zenmerio.Common.IEnumerableAdditions;

namespace Zenmerio.Common.Graphics
{
	public abstract class GenericChainedStyleSheet : StyleSheet
	{
		public abstract IEnumerable<IStyleSheet> GetChildSheets();

		T CoalesceChidren<T>(System.Func<IStyleSheet, T> map, T specialValue)
		{
			return Coalesce(GetChildSheets(), child => map(child), specialValue);
		}

		T CoalesceChidren<T>(System.Func<IStyleSheet, T> map, System.Predicate<T> valueIsSpecial, System.Func<T> getDefaultValue)
		{
			return Coalesce(GetChildSheets(), child => map(child), valueIsSpecial, getDefaultValue);
		}

		T CoalesceChildren<T>(System.Func<IStyleSheet, T> map, System.Predicate<T> valueIsSpecial, System.Func<T> getDefaultValue)
		{
			return Coalesce(GetChildSheets(), child => map(child), valueIsSpecial, getDefaultValue);
		}

		public override ThicknessF GetPaddingQ(IStylable target, IStylable provider)
		{
			// Padding needs a predicate instead of a plain special value because an unset
			// thickness is recognised through IsNaN; ThicknessF.NaN is the fallback.
			return CoalesceChidren(
				sheet => sheet.GetPaddingQ(target, target),
				thick => thick.IsNaN(),
				() => ThicknessF.NaN()
			);
		}

		public override Color? GetBackgroundColorQ(IStylable target, IStylable provider)
		{
			return CoalesceChidren(
				sheet => sheet.GetBackgroundColorQ(target, target),
				null
			);
		}

		public override string GetGhostedText(IStylable target, IStylable provider)
		{
			return CoalesceChidren(
				sheet => sheet.GetGhostedText(target, target),
				null
			);
		}

		public override Color? GetGhostedTextColorQ(IStylable target, IStylable provider)
		{
			return CoalesceChidren(
				sheet => sheet.GetGhostedTextColorQ(target, target),
				null
			);
		}

		public override CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN)
		{
			return CoalesceChidren(
				sheet => sheet.GetFontQ(target, target, scale),
				null
			);
		}

		public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider)
		{
			return CoalesceChidren(
				sheet => sheet.GetHorizontalAlignmentQ(target, target),
				null
			);
		}

		public override VerticalAlignmentEnum? GetVerticalAlignmentQ(IStylable target, IStylable provider)
		{
			return CoalesceChidren(
				sheet => sheet.GetVerticalAlignmentQ(target, target),
				null
			);
		}

		public override Color? GetTextColorQ(IStylable target, IStylable provider)
		{
			return CoalesceChidren(
				sheet => sheet.GetTextColorQ(target, target),
				null
			);
		}

		/// <summary>
		/// A chain reports false even though ChainedStyleSheet implements IMutableStyleSheet, so
		/// GetMutableStyleSheet wraps a chain assigned to an element in a further chain.
		/// </summary>
		public override bool IsMutable()
		{
			return false;
		}
	}
}

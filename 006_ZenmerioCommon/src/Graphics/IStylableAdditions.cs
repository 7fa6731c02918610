/*
 * Resolves style values for an element by walking up its parent chain until some style sheet
 * yields a usable value, with LastResorts.StyleSheet as the fallback, and gives each property a
 * pair of convenience getters. The setters go through GetMutableStyleSheet, which makes sure the
 * element holds a writable sheet before changing it; this may replace the sheet it had. The
 * stylable argument is the element being styled, while provider is where the search starts and
 * then moves upward.
 */
using System;
using System.Drawing;
using Zenmerio.Calculator.Core;

using static Zenmerio.Common.BoolAdditions;

namespace Zenmerio.Common.Graphics
{
	public static class IStylableAdditions
	{
		public static bool HasStyleSheet(this IStylable stylable)
		{
			var sheet = stylable.GetStyleSheet();
			// A sheet that is only the last-resort fallback does not count as the element's own.
			return (sheet != null && !sheet.IsLastResort());
		}

		public static IMutableStyleSheet GetMutableStyleSheet(this IStylable stylable)
		{
			var sheet = stylable.GetStyleSheet();
			IMutableStyleSheet recv = null;
			// Three cases. With no sheet, the element gets a fresh empty mutable sheet. An
			// immutable sheet is kept as the second entry of a new chain, behind a new mutable
			// sheet built by MutableCopy. A mutable sheet is returned as it is.
			if (sheet == null)
			{
				recv = StyleSheets.Mutable();
				stylable.SetStyleSheet(recv);
			}
			else if (!sheet.IsMutable())
			{
				recv = StyleSheets.MutableCopy(sheet);
				stylable.SetStyleSheet(recv);
			}
			else
			{
				recv = sheet as IMutableStyleSheet;
			}
			return recv;
		}

		/// <summary>
		/// Generic search for reference or struct values: a value is accepted as soon as
		/// valueIsSpecial does not flag it. Example: if the provider has no sheet and its parent's
		/// sheet returns a non-null font, that font is returned. If every ancestor gives null, the
		/// last-resort sheet's answer is returned without checking it.
		/// </summary>
		public static T GetValueViaSS<T>(this IStylable stylable, IStylable provider, Func<IStylable, IStylable, IStyleSheet, T> inner, Predicate<T> valueIsSpecial, bool breakOnLastResort = false)
		{
			T recv;
			while (true)
			{
				var sheet = provider.GetStyleSheet();
				if (sheet != null)
				{
					recv = inner(stylable, provider, sheet);
					if (!valueIsSpecial(recv))
					{
						break;
					}
				}
				// Providers without a sheet, or whose sheet returned a special value, are passed
				// over by moving to the parent.
				provider = provider.GetParent();
				if (provider == null)
				{
					if (BoolAdditions.HideCompilerWarnings(false))
					{
						recv = GetValueViaSS(stylable, provider, inner, valueIsSpecial);	
					}
					// The last-resort sheet is queried with a null provider, and its result is
					// used even if it is special.
					var ls = LastResorts.StyleSheet;
					recv = inner(stylable, provider, ls);
					break;
				}
			}
			return recv;
		}

		/// <summary>
		/// Overload for nullable struct getters, where null means unset. When the walk reaches a
		/// null provider, the last-resort sheet is queried in its place.
		/// </summary>
		public static T GetValueViaSS<T>(this IStylable stylable, IStylable provider, Func<IStylable, IStylable, IStyleSheet, T?> inner) where T : struct
		{
			T? recv = null;
			while (true)
			{
				var sheet = provider == null ? LastResorts.StyleSheet : provider.GetStyleSheet();
				if (sheet != null)
				{
					recv = inner(stylable, provider, sheet);
				}
				if (recv != null) 
				{
					break;
				}
				provider = provider.GetParent();
			}
			return (T)recv;
		}

		public static CommonFont GetFontViaSS(this IStylable stylable, IStylable provider, float scale = float.NaN) => GetValueViaSS(stylable, provider, (sty, prov, sheet) => sheet.GetFontQ(sty, prov, scale), font=>font==null, breakOnLastResort:false);

		public static CommonFont GetFontViaSS(this IStylable stylable) => GetFontViaSS(stylable, stylable);

		public static Color GetBackgroundColorViaSS(this IStylable stylable, IStylable provider) => GetValueViaSS(stylable, provider, (sty, prov, sheet) => sheet.GetBackgroundColorQ(sty, prov));

		public static Color GetBackgroundColorViaSS(this IStylable stylable) => GetBackgroundColorViaSS(stylable, stylable);

		public static HorizontalAlignmentEnum GetHorizontalAlignmentViaSS(this IStylable stylable, IStylable provider) => GetValueViaSS(stylable, provider, (sty, prov, sheet) => sheet.GetHorizontalAlignmentQ(sty, prov));

		public static HorizontalAlignmentEnum GetHorizontalAlignmentViaSS(this IStylable stylable) => GetHorizontalAlignmentViaSS(stylable, stylable);

		public static VerticalAlignmentEnum GetVerticalAlignmentViaSS(this IStylable stylable, IStylable provider) => GetValueViaSS(stylable, provider, (sty, prov, sheet) => sheet.GetVerticalAlignmentQ(sty, prov));

		public static VerticalAlignmentEnum GetVerticalAlignmentViaSS(this IStylable stylable) => GetVerticalAlignmentViaSS(stylable, stylable);

		public static Color GetTextColorViaSS(this IStylable stylable, IStylable provider) => GetValueViaSS(stylable, provider, (sty, p, sheet) => sheet.GetTextColorQ(sty, p));

		public static Color GetTextColorViaSS(this IStylable stylable) => GetTextColorViaSS(stylable, stylable);
		
		/// <summary>
		/// The ?? turns a null from the sheet into mid gray (127, 127, 127). So the first provider
		/// that has any sheet decides this color, and its parents are never asked.
		/// </summary>
		public static Color GetGhostedTextColorViaSS(this IStylable stylable, IStylable provider) => GetValueViaSS<Color>(stylable, provider, (sty, p, sheet) => sheet?.GetGhostedTextColorQ(stylable, p) ?? Color.FromArgb(127, 127, 127));

		public static Color GetGhostedTextColorViaSS(this IStylable stylable) => GetGhostedTextColorViaSS(stylable, stylable);

		public static string GetGhostedTextViaSS(this IStylable stylable, IStylable provider) => GetValueViaSS(stylable, provider, (sty, p, sheet) => sheet.GetGhostedText(sty, p), str => str == null);

		public static string GetGhostedTextViaSS(this IStylable stylable) => GetGhostedTextViaSS(stylable, stylable);

		public static float GetSingleLineTextShrinkRatioViaSS(this IStylable stylable, IStylable provider) => GetValueViaSS(stylable, provider, (sty, p, sheet) => sheet.GetSingleLineTextShrinkRatio(sty, p), x => float.IsNaN(x));

		public static float GetSingleLineTextShrinkRatioViaSS(this IStylable stylable) => GetSingleLineTextShrinkRatioViaSS(stylable, stylable);

		public static ThicknessF GetPaddingViaSS(this IStylable stylable, IStylable provider) => GetValueViaSS(stylable, provider, (sty, p, sheet) => sheet.GetPaddingQ(sty, p), pad => pad.IsNaN());

		public static ThicknessF GetPaddingViaSS(this IStylable stylable) => GetPaddingViaSS(stylable, stylable);
	
		/// <summary>
		/// Each setter below may first replace the element's sheet, as in GetMutableStyleSheet, and
		/// then writes only into the element's own sheet, never into a parent's.
		/// </summary>
		public static void SetStyleSheetPaddingQ(this IStylable stylable, ThicknessF value)
		{
			stylable.GetMutableStyleSheet().SetPaddingQ(value);
		}

		public static void SetStyleSheetGhostedText(this IStylable stylable, string value)
		{
			stylable.GetMutableStyleSheet().SetGhostedText(value);
		}

		public static void SetStyleSheetGhostedTextColor(this IStylable stylable, Color? value)
		{
			stylable.GetMutableStyleSheet().SetGhostedTextColor(value);
		}

		public static void SetStyleSheetHorizontalAlignmentQ(this IStylable stylable, HorizontalAlignmentEnum? value)
		{
			stylable.GetMutableStyleSheet().SetHorizontalAlignmentQ(value);
		}

		public static void SetStyleSheetVerticalAlignQ(this IStylable stylable, VerticalAlignmentEnum? value)
		{
			stylable.GetMutableStyleSheet().SetVerticalAlignQ(value);
		}

		public static void SetStyleSheetFont(this IStylable stylable, CommonFont value)
		{
			stylable.GetMutableStyleSheet().SetFont(value);
		}

		public static void SetStyleSheetTextColor(this IStylable stylable, Color? value)
		{
			stylable.GetMutableStyleSheet().SetTextColor(value);
		}

		public static void SetStyleSheetBackgroundColorQ(this IStylable stylable, Color? value)
		{
			stylable.GetMutableStyleSheet().SetBackgroundColorQ(value);
		}
	}
}

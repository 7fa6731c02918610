/*
 * Factory and shared instances for style sheets: ready-made list, menu and text sheets, plus
 * builders for chains, magnified wrappers and mutable sheets. MutableCopy combines these by
 * putting a fresh mutable sheet in front of the original in a chain.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public static class StyleSheets
	{
		public static IStyleSheet ListItem { get; } = new ListItemStyleSheet();

		public static IStyleSheet ListSectionTitle = new ListSectionTitleStyleSheet();

		public static IStyleSheet TextWithHint { get; } = new TextWithHintStyleSheet();

		public static IStyleSheet WhiteTextOnBlackBackground { get; } = new GenericTextStyleSheet(Color.White, Color.Black);

		public static IStyleSheet BlackTextOnWhiteBackground { get; } = new GenericTextStyleSheet(Color.Black, Color.White);

		public static IStyleSheet MenuItem { get; } = new MenuItemStyleSheet(Color.White, CommonColors.MenuBackground);

		public static IMutableStyleSheet Chained(IStyleSheet s1, IStyleSheet s2)
		{
			return new ChainedStyleSheet(new List<IStyleSheet>() { s1, s2 });
		}

		public static MagnifiedStyleSheet Magnifying(float magnificationFactor, Func<IStyleSheet> baseSheet, MagnifiedStyleSheet recycleMe = null) 
		{
			// A null base function gives a null sheet. Otherwise, an existing MagnifiedStyleSheet
			// passed as recycleMe is changed in place instead of a new one being made, so anyone
			// holding it sees the new factor and inner sheet.
			if (baseSheet == null)
			{
				return null;
			}
			else 
			{
				if (recycleMe == null)
				{
					return new MagnifiedStyleSheet(magnificationFactor, baseSheet);
				}
				else 
				{
					recycleMe.MagnificationFactor = magnificationFactor;
					recycleMe.GetInner = baseSheet;
					return recycleMe;
				}
			}
		}

		/// <summary>
		/// This overload wraps the sheet in a lambda, so even a null baseSheet still produces a
		/// sheet here.
		/// </summary>
		public static MagnifiedStyleSheet Magnifying(float magFactor, IStyleSheet baseSheet, MagnifiedStyleSheet recycleMe = null) => Magnifying(magFactor, () => baseSheet, recycleMe);

		public static ChainedStyleSheet Chained(IStyleSheet s1, IStyleSheet s2, IStyleSheet s3)
		{
			return new ChainedStyleSheet(new List<IStyleSheet>() { s1, s2, s3 });
		}

		public static IMutableStyleSheet Mutable()
		{
			return new MutableStyleSheet();
		}

		public static IMutableStyleSheet MutableCopy(IStyleSheet baseSheet)
		{
			return Chained(Mutable(), baseSheet);
		}
	}
}

/*
 * Holds a replaceable platform hook, reached through the static Current. It supplies extra rows
 * for the get-more reference screen and sizes rows on reference lists.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
	public abstract class CalculatorReferenceContextFunctions
	{
		public abstract IEnumerable<IListItem> GetPlatformMoreReferenceContextListItems(GetMoreReferenceContext target);

		public static CalculatorReferenceContextFunctions Current { get; set; }

		public virtual float ReferenceMinimumRowHeight(IGetNativeObject helper, int nCells)
		{
			// The ScreenCM-based default is kept when no window is found or its height fails
			// IsSaneDrawingAmount.
			float defaultRowHeight = ScreenAdditions.ScreenCM(Screen.MainScreen, 0.75f);
			var window = WJOperatingSystem.Current.GetWindow(helper);
			var rowHeight = defaultRowHeight;
			if (window != null)
			{
				var pixelSize = window.GetPixelSize();
				if (pixelSize.Height.IsSaneDrawingAmount())
				{
					// The height is divided by at least 14, so a short list does not get very tall
					// rows. For example, 1400 pixels with 5 cells gives 1400/14 = 100, and the
					// default wins if it is larger.
					int measuredLimitingCells = Math.Max(nCells, 14);
					rowHeight = Math.Max(defaultRowHeight, (int)(pixelSize.Height / measuredLimitingCells));
				}
			}
			return rowHeight;
		}
	}
}

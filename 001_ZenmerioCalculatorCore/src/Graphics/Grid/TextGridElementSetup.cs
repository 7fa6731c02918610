/*
 * Applies visual settings to a column-major text grid based on its style. SetupTextGridElement
 * fetches the element's drawer and dispatches on the style. Stats grids get 1-pixel borders, 0.05
 * cm cell padding, a 1.5 cm minimum column width and a mid-grey border colour.
 */
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Grid;

namespace Zenmerio.Calculator.Core.Graphics.Grid {
	static class TextGridElementSetup
	{
		public static void SetupTextGridForMatrix(ColumnMajorTextGridDrawer element)
		{
		}

		public static void SetupTextGridForStats(ColumnMajorTextGridDrawer drawer) {
			drawer.RowBorderHeight = 1;
			drawer.ColumnBorderWidth = 1;
			// Sizes are given in centimetres on the main screen and truncated to whole pixels, so
			// a 0.05 cm pad can come out as 0 on low-density screens.
			var padding = (int)ScreenAdditions.ScreenCM(Screen.MainScreen, 0.05f, true);
			drawer.CellPaddingX = padding;
			drawer.CellPaddingY = padding;
			drawer.MinimumColumnContentWidth = (int)ScreenAdditions.ScreenCM(Screen.MainScreen, 1.5f, true);
			drawer.BorderColor = Color.FromArgb(127, 127, 127);
		}

		public static void SetupTextGridElement(ColumnMajorTextGridElement element, TextGridElementStyle style) {
			var drawer = element.GetColumnMajorTextGridDrawer();
			switch (style) {
				case TextGridElementStyle.Matrix:
					SetupTextGridForMatrix(drawer);
					return;
				case TextGridElementStyle.Stats:
					SetupTextGridForStats(drawer);
					return;
				default:
					// Any style other than Matrix or Stats throws, so a newly added style needs
					// its own case here.
					throw new BreakingException();
			}
		}

	}
}

/*
 * Lays a grid of keys over a screen area. The constructor turns the proportions in a
 * KeyboardGeometryConfig into pixel margins and gaps, ComputeIntervals places one interval per
 * column and one per row, and FrameForLocation maps a rectangle of grid cells to a pixel rectangle
 * through those intervals. Gaps are fixed first and the keys share whatever width or height is
 * left over.
 */
using Zenmerio.Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Calculator.Core.Keyboard
{
    public class KeyboardGeometry
	{
        public Size ScreenSize { get; set; }
		public int NColumns { get; set; }
		public int NRows { get; set; }
		public List<Interval> RowYIntervals { get; set; }
        public List<Interval> ColumnXIntervals { get; set; }

		/// <summary>
		/// Returns nSpacings + 1 gaps: index 0 is the leading margin, index nSpacings the trailing
		/// one, and those in between start at defaultValue. Each relative spacing then overwrites
		/// its index with fraction times length, so index 0 or nSpacings replaces a margin, and an
		/// index outside that range throws ArgumentOutOfRangeException.
		/// </summary>
		private List<int> ComputeSpacings(
			int nSpacings, 
			int length, 
			int defaultValue, 
			int beginMargin, 
			int endMargin, 
			List<Tuple<int, float>> relativeSpacings) // 0 is the default "before first spacing" meta-spacing.
		{
			var result = new List<int>();
			
			for(int i = 0; i <= nSpacings; i++)
			{
				result.Add(0);
			}

			// The leftmost has the beginMargin.
			result[0] = beginMargin;

			// The rightmost has the endMargin.
			result[nSpacings] = endMargin;

			// Start off with the base case of a default value.
			for(int i = 1; i < nSpacings; i++)
			{
				result[i] = defaultValue;
			}

			// Now add the relativeSpacings into it,
			// overriding the entries in result that are already filled in.
			foreach(var relativeSpacing in relativeSpacings)
			{
				int valueIndex = relativeSpacing.Item1;
				int value = (relativeSpacing.Item2 * length).RoundToInt();
				result[valueIndex] = value;
			}

			return result;
		}

		private List<Interval> ComputeIntervals(
			int nIntervals,
			int width,
			int leftMargin,
			int rightMargin,
			int keySpacingX,
			List<Tuple<int, float>> extraSpacings)
		{
			var keySpacings = ComputeSpacings(nIntervals, width, keySpacingX, leftMargin, rightMargin, extraSpacings);
            
            // The trailing gap is counted in this sum but never added to currentOffset, so the
            // last interval ends at length minus that margin.
            var sum = keySpacings.Sum();
			var remainingSpace = width - sum;

			var result = new List<Interval>();
			int currentOffset = 0;
			for (int i = 0; i < nIntervals; i++)
			{
				currentOffset = currentOffset + keySpacings[i];

				// The remaining space gets divided into nIntervals pieces.
				int intervalWidth = remainingSpace * (i + 1) / nIntervals - remainingSpace * i / nIntervals;
				var interval = new Interval(currentOffset, intervalWidth);

				result.Add(interval);
				
				currentOffset = currentOffset + intervalWidth;
			}

			return result;
		}

		public KeyboardGeometry(
			KeyboardGeometryConfig config, 
			Size sizeOnScreen,
			int rows,
			int columns)
		{
			ScreenSize = sizeOnScreen;
            NColumns = columns;
            NRows = rows;

			int screenWidth = sizeOnScreen.Width;
			int screenHeight = sizeOnScreen.Height;

            var proportionalMargin = config.MarginProportions;
            // Left and right margins scale with the width, top and bottom with the height.
            var margin = new ThicknessF(
                screenWidth * proportionalMargin.Left, 
                screenHeight * proportionalMargin.Top, 
                screenWidth * proportionalMargin.Right, 
                screenHeight *proportionalMargin.Bottom);
			int topMargin = ((float)margin.Top).RoundToInt();
			int leftMargin = ((float)margin.Left).RoundToInt();
			int bottomMargin = ((float)margin.Bottom).RoundToInt();
			int rightMargin = ((float)margin.Right).RoundToInt();

			float keySpacingXProportion = config.HorizontalKeyMarginProportion;
			float keySpacingYProportion = config.VerticalKeyMarginProportion;
			int keySpacingX = (keySpacingXProportion * screenWidth).RoundToInt();
			int keySpacingY = (keySpacingYProportion * screenHeight).RoundToInt();

			var columnSpacings = config.ColumnSpacings;
			var rowSpacings = config.RowSpacings;
			var xBoundaries = ComputeIntervals(columns, screenWidth, leftMargin, rightMargin, keySpacingX, columnSpacings);
			var yBoundaries = ComputeIntervals(rows, screenHeight, topMargin, bottomMargin, keySpacingY, rowSpacings);
			RowYIntervals = yBoundaries;
			ColumnXIntervals = xBoundaries;
		}

		/// <summary>
		/// location is given in grid cells with exclusive Right and Bottom, hence the minus one. A
		/// cell rectangle at (1, 0) of size 2 by 1 runs from ColumnXIntervals[1].Start to
		/// ColumnXIntervals[2].End, so it includes the gap between the two columns.
		/// </summary>
		public Rectangle FrameForLocation(Rectangle location)
		{
			var xBoundaries = ColumnXIntervals;
			var yBoundaries = RowYIntervals;
			int left = location.Left;
			int right = location.Right - 1;
			int top = location.Top;
			int bottom = location.Bottom - 1;
			int abscissa = xBoundaries[left].Start;
			int width = xBoundaries[right].End - abscissa;
			int ordinate = yBoundaries[top].Start;
			int height = yBoundaries[bottom].End - ordinate;
            var result = new Rectangle(abscissa, ordinate, width, height);
            
			return result;
		}
	}
}

/*
 * Lays out two child elements either side by side in one row or stacked one above the other,
 * choosing the row whenever it fits the available width. Measuring makes the choice: it measures
 * both children, records the outcome in SideBySide and returns the pair's size. Arranging then
 * reads SideBySide and the children's Measured sizes, so a measure has to run before arranging.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common.Maths;
using System.Drawing;

using Zenmerio.Calculator.Core.Graphics.Framework;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class FixedWidthElementPair : BorderedElement
	{
		/// <summary>
		/// SideBySide starts as Maybe until the first measure, and the right column prefers to
		/// begin at 70% of the width.
		/// </summary>
		public FixedWidthElementPair (IElement leftOrTop, IElement rightOrBottom)
		{
			SideBySide = FuzzyBool.Maybe;
			LeftOrTop = leftOrTop;
			RightOrBottom = rightOrBottom;
			RightColumnPreferXProportion = 0.7f;
		}
		public float InternalMarginX {
			get;
			set;
		}
		public float InternalMarginY {
			get;
			set;
		}
		public float RightColumnPreferXProportion {
			get;
			set;
		}
		public IElement LeftOrTop;
		public IElement RightOrBottom;
		public FuzzyBool SideBySide;
		public override IEnumerable<IElement> GetDefaultChildren ()
		{
			var children = new List<IElement> ();
			var lot = LeftOrTop;
			var rob = RightOrBottom;
			if (lot != null) {
				children.Add (lot);
			}
			if (rob != null) {
				children.Add (rob);
			}
			return children;
		}
		/// <summary>
		/// Both children are measured against the full available size and must be non-null here.
		/// Example: with margin 8 and widths 40 and 50, the pair needs 98; with 100 available it
		/// goes side by side, with 90 it stacks.
		/// </summary>
		public override SizeL DoUnadjustedMeasure (SizeF internalAvailable)
		{
			var lot = LeftOrTop;
			var rb = RightOrBottom;
			lot.Measure (internalAvailable);
			rb.Measure (internalAvailable);
			var lotSize = lot.Measured;
			var rbSize = rb.Measured;
			var requiredWidth = InternalMarginX + lotSize.Width + rbSize.Width;
			var availableWidth = internalAvailable.Width;
			var sidebyside = requiredWidth <= availableWidth;
			SideBySide = sidebyside ? FuzzyBool.Yes : FuzzyBool.No;

			var ret = sidebyside ? DoMeasureSideBySide (internalAvailable, lotSize, rbSize) : DoMeasureAboveBelow (internalAvailable, lotSize, rbSize);
			return ret;
		}
		/// <summary>
		/// Width always fills the available width, and height is the taller child, so with heights
		/// 20 and 30 the pair is 30 high.
		/// </summary>
		public SizeL DoMeasureSideBySide (SizeF internalAvailable, SizeF leftSize, SizeF rightSize)
		{
			var renderHeight = FloatAdditions.Max (leftSize.Height, rightSize.Height);
			var ret = internalAvailable.Width;
			var sl = new SizeL (ret, renderHeight );
			return sl;
		}
		/// <summary>
		/// The stacked height is both heights plus the vertical margin, for example 20 + 30 + 4 =
		/// 54.
		/// </summary>
		public SizeL DoMeasureAboveBelow (SizeF internalAvailable, SizeF topSize, SizeF bottomSize)
		{
			var height = topSize.Height + bottomSize.Height + InternalMarginY;
			var ret = new SizeL (internalAvailable.Width, height);
			return ret;
		}
		/// <summary>
		/// The left child sits at x 0, centred vertically. The right child aims to start at
		/// RightColumnPreferXProportion of the width, is pulled left so it ends at the right edge,
		/// and never starts before the left child's end plus the margin. Example: width 200, left
		/// 40, right 50, margin 8 gives suggested 140, max 150 and min 48, so it goes at 140.
		/// </summary>
		public SizeF UnadjustedArrangeChildrenSideBySide (SizeF internalSize)
		{
			var width = internalSize.Width;
			var height = internalSize.Height;
			var left = LeftOrTop;
			var right = RightOrBottom;
			var leftSize = left.Measured;
			var rightSize = right.Measured;
			var yLeft = ((height - leftSize.Height) / 2).RoundToFloat ();
			PointF leftPoint = new PointF (0, yLeft);
			var leftFrame = new RectangleF (leftPoint, leftSize);
			left.Layout (leftFrame);
			var rightXMax = (float)(width - rightSize.Width);
			var afterLeftRightXMin =(float)( leftPoint.X + leftSize.Width + InternalMarginX);
			var suggestedRightX = (internalSize.Width * RightColumnPreferXProportion).RoundToFloat ();
			var clampedXRight = Math.Max (afterLeftRightXMin, Math.Min (suggestedRightX, rightXMax));
			var yRight = ((height - rightSize.Height) / 2).RoundToFloat ();
			var rightFrame = new RectangleF (new PointF (clampedXRight, yRight), rightSize);
			right.Layout (rightFrame);
			var ret = Measured;
			return ret;
		}
		/// <summary>
		/// The top child goes at the origin. The bottom child starts below it after the vertical
		/// margin, and both keep their measured sizes at x 0.
		/// </summary>
		public SizeF UnadjustedArrangeChildrenAboveBelow (SizeF internalAvailable)
		{
			var left = LeftOrTop;
			var right = RightOrBottom;
			var leftSize = left.Measured;
			var rightSize = right.Measured;
			var leftFrame = new RectangleF (new PointF (0, 0), leftSize);
			left.Layout (leftFrame);
			var rightDY = leftFrame.Bottom + InternalMarginY;
			var rightFrame = new RectangleF (0, rightDY, rightSize.Width, rightSize.Height);
			right.Arrange (rightFrame);
			var ret = Measured;
			return ret;
		}

		/// <summary>
		/// Picks the arrangement that matches the layout recorded by the last measure.
		/// </summary>
		public override void UnadjustedArrangeChildren (SizeF internalSize)
		{
			var sbs = SideBySide;
			var IsSideBySide = sbs.IsYes ();
			if (IsSideBySide) {
				UnadjustedArrangeChildrenSideBySide (internalSize);
			} else {
				UnadjustedArrangeChildrenAboveBelow (internalSize);
			}
		}
	}
}

/*
 * Lays children out in a single row where each child's width is fixed before measuring. Measuring
 * asks the subclass for each child's requested width and splits the available width among them. It
 * then pins each child's MinWidth and MaxWidth to its share and measures the child at that width;
 * the row's height is the tallest child. Arranging reads the pinned MinWidth back, so Measure must
 * run before arranging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public abstract class FixedWidthRowElement<TEntry> : ListElement<TEntry>
		where TEntry : IElement
	{
		public FixedWidthRowElement(IElement parent) : base(parent)
		{}

		/// <summary>
		/// Widths from the most recent measure, one per child in child order.
		/// </summary>
		List<int> _CacheChildWidths = null;

		/// <summary>
		/// Returns this child's requested width or null; all requests are passed together to
		/// SplitProportionally.
		/// </summary>
		public abstract int? GetWidthForChild(TEntry child, int childIndex, float myInternalWidth);

		public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
		{
			List<int?> requestedWidths = new List<int?>();
			float myInternalWidth = internalAvailable.Width;
			var children = this.Children;
			int childCount = children.Count;
			float maxChildHeight = 0;
			for (int i = 0; i < childCount; i++)
			{
				var child = children[i];
				int? width = GetWidthForChild(child, i, myInternalWidth);
				requestedWidths.Add(width);
			}
			// The available width is truncated to whole pixels before splitting, so 200.7 becomes
			// 200.
			int oneWidth = (int)myInternalWidth;
			this._CacheChildWidths = oneWidth.SplitProportionally(requestedWidths);
			for (int i = 0; i < childCount; i++)
			{
				var child = children[i];
				int childWidth = _CacheChildWidths[i];
				// Setting min and max to the same value forces the child to exactly its share, and
				// UnadjustedArrangeChildren later reads MinWidth back as the width.
				child.MinWidth = childWidth;
				child.MaxWidth = childWidth;
				SizeF childInternalMax = new SizeF(childWidth, internalAvailable.Height);
				child.Measure(childInternalMax);
				float childHeight = (child as IElement).Measured.Height;
				maxChildHeight = Math.Max(maxChildHeight, childHeight);
			}
			return new SizeF(myInternalWidth, maxChildHeight);
		}

		public override void UnadjustedArrangeChildren(SizeF assigned)
		{
			var iChildren = GetDefaultChildren();
			List<int> oneWidthsOfChildren = new List<int>();
			foreach (var iChild in iChildren)
			{
				var child = (TEntry)iChild;
				// Relies on the MinWidth set during measure; before any measure it holds whatever
				// value the child already had.
				oneWidthsOfChildren.Add((int)child.MinWidth);
			}
			this.ArrangeChildrenInRowPixels(iChildren, oneWidthsOfChildren);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    /// <summary>
    /// A row whose children get fixed pixel widths. During measuring, each child states a width (or
    /// null) through GetWidthForChild. IntAdditions.SplitProportionally turns these requests into
    /// integer widths across the available width. Each child is then pinned to its width and
    /// measured. Arranging reads those pinned widths back, so measuring must happen before
    /// arranging.
    /// </summary>
    public abstract class FixedWidthRowElement<TEntry> : ListElement<TEntry>
        where TEntry : IElement
    {
        /// <summary>
        /// The width may be null. The null entries are passed to SplitProportionally along with the
        /// rest.
        /// </summary>
        public abstract int? GetWidthForChild(TEntry child, int childIndex, float myInternalWidth);

        public FixedWidthRowElement() : base(null)
        {
        }

        public FixedWidthRowElement(List<TEntry> children) : base(null)
        {
            foreach (var child in children)
            {
                Add(child);
            }
        }

        public FixedWidthRowElement(IElement parent) : base(parent)
        {
        }

        /// <summary>
        /// This field is written on each measure and is used only inside DoUnadjustedMeasure.
        /// </summary>
        private List<int> _CacheChildWidths = null;

        public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
        {
            var rawWidths = new List<int?>();

            var availW = internalAvailable.Width;

            var children = Children;
            var childCount = children.Count;

            var maxH = 0f;

            for (var i = 0; i < childCount; i++)
            {
                var child = children[i];
                var w = GetWidthForChild(child, i, availW);
                rawWidths.Add(w);
            }

            // The float width is truncated, not rounded. For example, 120.7 available becomes 120
            // pixels to split.
            var availWx = (int)availW;

            _CacheChildWidths = Zenmerio.Common.Maths.IntAdditions.SplitProportionally(availWx, rawWidths);

            for (int i = 0; i < childCount; i++)
            {
                var child = children[i];
                var w = _CacheChildWidths[i];
                // Setting MinWidth and MaxWidth to the same value fixes the child's width.
                // UnadjustedArrangeChildren later reads MinWidth back as that width.
                child.MinWidth = w;
                child.MaxWidth = w;

                var size = new SizeF(w, internalAvailable.Height);

                child.Measure(size);
                var h = child.Measured.Height;
                maxH = Math.Max(maxH, h);
            }

            // The row always claims the whole available width. Its height is the tallest child's
            // measured height, or 0 when there are no children.
            var result = new SizeL(availW, maxH);
            return result;
        }

        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            var children = this.GetDefaultChildren();
            var childWidths = new List<int>();

            foreach (var child in children)
            {
                childWidths.Add((int)child.MinWidth);
            }

            IElementAdditions.ArrangeChildrenInRowPixels(this, children, childWidths);
        }
    }
}

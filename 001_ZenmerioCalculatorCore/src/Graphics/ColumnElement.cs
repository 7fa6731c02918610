/*
 * Stacks child elements vertically. Measuring gives the widest child's width and the sum of all
 * child heights. Arranging then places each child directly below the one before it, and it reads
 * the Measured sizes that measuring left behind, so measure must run before arrange.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class ColumnElement<TEntry> : ListElement<TEntry> where TEntry : IElement
    {
        public ColumnElement(List<TEntry> children) : base(children)
        {
        }

        public ColumnElement()
        {
        }

        /// <summary>
        /// Each child is measured against the full available size, not the space left by the
        /// children above it. For example, children of 30x10 and 50x20 give a column of 50x30.
        /// </summary>
        public override SizeL DoUnadjustedMeasure(SizeF internalAvailable)
        {
            float width = 0;
            float height = 0;

            foreach (var child in Children)
            {
                child.Measure(internalAvailable);

                var childWidth = child.Measured.Width;
                var childHeight = child.Measured.Height;

                width = Math.Max(width, childWidth);
                height += childHeight;

            }

            var ret = new SizeL(width, height);

            return ret;

        }

        protected override void ArrangeChildrenIfPossible()
        {
            var children = this.Children;

            float totalHeight = 0;
            var allocatedwidth = Measured.Width;

            // The running totalHeight is each child's y position, so the order of Children is the
            // top-to-bottom order on screen.
            foreach (var child in children)
            {
                var childHeight = child.Measured.Height;

                // Every child gets the column's measured width rather than its own, so narrower
                // children are stretched to the widest child's width.
                var rect = new RectangleF(0, totalHeight, allocatedwidth, childHeight);

                child.Arrange(rect);

                totalHeight += childHeight;
            }
        }
    }

    public class ColumnElement : ColumnElement<IElement>
    {
        public ColumnElement()
        {
        }
    }
}

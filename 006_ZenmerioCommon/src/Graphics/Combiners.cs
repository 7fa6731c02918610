/*
 * Computes a parent's size from its children's measured sizes. Combiners adapts layout nodes to
 * SizeCombiners by reading each node's Measured value, so the children must already be measured
 * when a combiner runs. The column combiner keeps the widest child and adds up the heights. The
 * row combiner adds up the widths and keeps the tallest child. Either result is then clamped to
 * the passed-in size on the axes chosen. SlopGetters supplies predicates over (available, node,
 * index, count) that pick children out of a line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    public static class Combiners
    {
        /// <summary>
        /// Ignores the children and returns the passed-in size unchanged. Because this is an
        /// expression-bodied property, each read builds a new delegate.
        /// </summary>
        public static Func<SizeF, IEnumerable<ILayoutNode>, SizeF> UsePassedIn =>(s,e)=> s;
        public static Func<SizeF, IEnumerable<ILayoutNode>, SizeF> WrappingColumn(bool constrainedToPassedInWidth = true,
            bool constrainedToPassedInHeight = true)
        {
            return (s, ee) =>
            {
                // Select is lazy, so each Measured value is read only when the size combiner
                // enumerates it, at the time this lambda is called.
                var sizes = ee.Select(e => e.Measured);
                return SizeCombiners.WrappingColumn(constrainedToPassedInWidth, constrainedToPassedInHeight)(s,sizes);
            };
        }
        
        public static Func<SizeF, IEnumerable<ILayoutNode>, SizeF> WrappingRow(bool constrainedToPassedInWidth = true,
            bool constrainedToPassedInHeight = true)
        {
            return (s, ee) =>
            {
                var sizes = ee.Select(e => e.Measured);
                return SizeCombiners.WrappingRow(constrainedToPassedInWidth, constrainedToPassedInHeight)(s,sizes);
            };
        }
        
        
        
    }

    public static class SizeCombiners
    {
        /// <summary>
        /// Only lowers values, and only on the flagged axes. For example, width 120 and height 40
        /// with a 100x30 constraint and only width flagged gives 100x40.
        /// </summary>
        public static SizeF _Constrain(float width, float height, SizeF constraint, bool constrainWidth, bool constrainHeight)
        {
            if (constrainWidth)
            {
                width = Math.Min(width, constraint.Width);
            }

            if (constrainHeight)
            {
                height = Math.Min(height, constraint.Height);
            }

            return new SizeF(width, height); 
        }


        public static Func<SizeF, IEnumerable<SizeF>, SizeF> WrappingColumn(bool constrainedToPassedInWidth = true,
            bool constrainedToPassedInHeight = true)
        {
            return (s, ee) =>
            {
                // Both totals start at zero, so an empty child sequence gives 0x0 before the
                // clamp.
                var maxWidth = 0f;
                var sumHeight = 0f;
                
                foreach (var measured in ee)
                {
                    var childsAvailableWidth = measured.Width;
                    var childsAvailableHeight = measured.Height;
                    maxWidth = Math.Max(maxWidth, childsAvailableWidth);
                    sumHeight += childsAvailableHeight;
                }

                // For children of 50x10 and 80x20, this gives 80x30 before the clamp.
                return _Constrain(maxWidth, sumHeight, s, constrainedToPassedInWidth, constrainedToPassedInHeight);


            };
        }

        public static Func<SizeF, IEnumerable<SizeF>, SizeF> WrappingRow(bool constrainedToPassedInWidth = true,
            bool constrainedToPassedInHeight = true)
        {
            return (s, ee) =>
            {
                var sumWidth = 0f;
                var maxHeight = 0f;

                foreach (var measured in ee)
                {
                    var childsAvailableWidth = measured.Width;
                    var childsAvailableHeight = measured.Height;
                    sumWidth += childsAvailableWidth;
                    maxHeight = Math.Max(maxHeight, childsAvailableHeight);

                }

                // For children of 50x10 and 80x20, this gives 130x20 before the clamp.
                return _Constrain(sumWidth, maxHeight, s, constrainedToPassedInWidth, constrainedToPassedInHeight); 
            };
        }

        /// <summary>
        /// Size-only counterpart of Combiners.UsePassedIn, built fresh on each call.
        /// </summary>
        public static Func<SizeF, IEnumerable<SizeF>, SizeF> UsePassedIn()
        {
            return (s, e) => s; 
        }
        
    }

    public static class SlopGetters
    {
        public static Func<SizeF, ILayoutNode, int, int, bool> OneSlop(int index)
        {
            // Matches only the child whose index equals index, so an index outside 0..count-1
            // selects no child.
            return (s, e, i, n) => i == index; 
        }

        /// <summary>
        /// Matches every child.
        /// </summary>
        public static Func<SizeF, ILayoutNode, int, int, bool> AllSlop = (s, e, i, n) => true; 
    }

   
}

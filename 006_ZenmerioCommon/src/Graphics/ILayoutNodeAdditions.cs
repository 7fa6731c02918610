/*
 * Measures each layout child of a node with a size chosen by a caller-supplied sizer. The sizer
 * receives the available size, the child, the child's index and the total count. A child is not
 * measured again when its measured size already equals the chosen size.
 */
#region
using System;
using System.Linq;
using System.Drawing;
#endregion

namespace Zenmerio.Common.Graphics
{

    public static class ILayoutNodeAdditions
    {
        public static void MeasureIfNeeded(this ILayoutNode node, SizeF size)
        {
            // Compares against the measured result, not against the size given last time. A child
            // whose result differs from the size it receives is therefore measured again on every
            // call.
            if (node.Measured != size)
            {
                node.Measure(size);
            }
        }

        public static void MeasureChildrenWithSizer(this ILayoutNode node, Func<SizeF, ILayoutNode, int, int, SizeF> childSizer, SizeF internalAvailable)
        {
            var children = node.GetLayoutNodeChildren();
            var index = 0;
            // Count enumerates the children once before the loop enumerates them again.
            var totalChildren = children.Count();
            foreach (var child in children)
            {
                var sizeForChild = childSizer(internalAvailable, child, index, totalChildren);
                child.MeasureIfNeeded(sizeForChild);
                index++;
            }
        }

    }


}

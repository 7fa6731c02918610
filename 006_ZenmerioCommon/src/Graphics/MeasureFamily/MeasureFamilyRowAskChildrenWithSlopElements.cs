/*
 * Row family whose measuring and arranging are delegated to the shared helpers in
 * MeasureFamilyLineHelpers, with width as the main axis and height as the cross axis. A per-child
 * predicate goes to the measuring helper along with the sizer and spacer. The parent's own size
 * comes from SizeCombiners.UsePassedIn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    internal class MeasureFamilyRowAskChildrenWithSlopElements : MeasureFamilyFromFunctions
    {
        /// <summary>
        /// Not set by the constructor, so it keeps the enum's default value unless assigned
        /// afterwards.
        /// </summary>
        public VerticalAlignmentEnum VerticalAlignment { get; set; }

        public Func<SizeF, ILayoutNode, int, int, bool> _ChildIsSlop { get; set; }

        public MeasureFamilyRowAskChildrenWithSlopElements(Func<SizeF, ILayoutNode, int, int, SizeF> sizer, Func<SizeF, int, int, float> spacer, Func<SizeF, ILayoutNode, int, int, bool> childIsSlop) : base(sizer, spacer, SizeCombiners.UsePassedIn())
        {
            _ChildIsSlop = childIsSlop;
        }

        public override void MeasureChildren(ILayoutNode parent, SizeF internalAvailable)
        {
            var spacer = Spacer;
            var sizer = Sizer;
            var childIsSlop = _ChildIsSlop;
            var children = parent.GetLayoutNodeChildren();

            // The size builder takes the cross value first and the main value second, so for a row
            // it swaps them into (width, height).
            MeasureFamilyLineHelpers.GenericMeasureChildrenLine(internalAvailable, children,
                sizer, childIsSlop,
                spacer, s => s.Width, s => s.Height,
                (f, v) => new SizeF(v, f));
        }

        public override void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, IEnumerable<ILayoutNode> children)
        {
            var spacer = Spacer;
            VerticalAlignmentEnum align = VerticalAlignment;

            // The point builder swaps (cross, main) into (x, y). The last lambda gets each child's
            // y offset from VerticalAlignmentAdditions.GetRelativeY and rounds it.
            MeasureFamilyLineHelpers.GenericUnadjustedArrangeChildrenLine(
                 children,
                 internalAvailable,
                 spacer,
                s => s.Width,
                s => s.Height,
                (f, v) => new PointF(v, f),
                (yOut, yInner) => VerticalAlignmentAdditions.GetRelativeY(align, yOut, yInner).RoundToFloat());
        }
    }
}

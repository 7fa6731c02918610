/*
 * Column family whose measuring and arranging are delegated to the shared helpers in
 * MeasureFamilyLineHelpers, with height as the main axis and width as the cross axis. A per-child
 * predicate is passed along to the measuring helper together with the sizer and spacer. The
 * parent's own size comes from SizeCombiners.UsePassedIn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    internal class MeasureFamilyColumnAskChildrenWithSlopElements : MeasureFamilyFromFunctions
    {
        /// <summary>
        /// Not set by the constructor, so it keeps the enum's default value unless assigned
        /// afterwards.
        /// </summary>
        public HorizontalAlignmentEnum HorizontalAlignment { get; set; }
        public Func<SizeF, ILayoutNode, int, int, bool> _ChildIsSlop { get; set; }

        public MeasureFamilyColumnAskChildrenWithSlopElements(Func<SizeF, ILayoutNode, int, int, SizeF> sizer, Func<SizeF, int, int, float> spacer, Func<SizeF, ILayoutNode, int, int, bool> childIsSlop) : base(sizer, spacer, SizeCombiners.UsePassedIn())
        {
            _ChildIsSlop = childIsSlop;
        }

        public override void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, IEnumerable<ILayoutNode> children)
        {
            var spacer = Spacer;
            HorizontalAlignmentEnum align = HorizontalAlignment;
            var factor = HorizontalAlignmentAdditions.Multiplier(align);

            // The builder lambdas take the cross-axis value first and the main-axis value second;
            // for a column that is x then y. The last lambda turns outer and inner widths into the
            // x offset.
            MeasureFamilyLineHelpers.GenericUnadjustedArrangeChildrenLine(
                 children,
                 internalAvailable,
                 spacer, s => s.Height, s => s.Width,
                (f, v) => new PointF(f, v),
                (xOut, xIn) => (xOut - xIn).MultiplyAndRound(factor));
        }

        public override void MeasureChildren(ILayoutNode element, SizeF internalAvailable)
        {
            var spacer = Spacer;
            var sizer = Sizer;
            var childIsSlop = _ChildIsSlop;
            var children = element.GetLayoutNodeChildren();

            // The selectors pick height as the main axis and width as the cross axis; the size
            // builder maps them back as (width, height).
            MeasureFamilyLineHelpers.GenericMeasureChildrenLine(internalAvailable, children,
                sizer, childIsSlop, spacer,
                s => s.Height, s => s.Width, (f, v) => new SizeF(f, v));
        }
    }
}

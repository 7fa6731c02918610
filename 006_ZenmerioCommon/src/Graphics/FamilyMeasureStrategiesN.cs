/*
 * Builds multi-child row and column families. Most are assembled from a sizer that decides what
 * size to offer each child, a constant spacer, and a combiner that derives the parent's size, plus
 * alignment and overflow handling. The slop variants take a slop getter that picks one child by
 * index or all children. ExpressionRowForUIState chooses a row family from a list's style-sheet
 * alignments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.MeasureFamily;

namespace Zenmerio.Common.Graphics
{
    public static class FamilyMeasureStrategiesN
    {
        public static IMeasureFamilyN Default { get; } = new DefaultMeasureFamilyN();

        /// <summary>
        /// Gives every child the same width, and the available height less the vertical margin above and below.
        /// </summary>
        public static MeasureFamilyRow EqualWidthRow(float itemWidth, float verticalMargin, float spacing, VerticalAlignmentEnum childVerticalAlignment = VerticalAlignmentEnum.Center)
        {
            // Ignores the child and both indexes. Every child gets itemWidth by the available
            // height minus twice the margin; for example, height 40 with margin 4 gives 32.
            Func<SizeF, ILayoutNode, int, int, SizeF> sizer = (SizeF s, ILayoutNode e, int _, int n) => new SizeF(itemWidth, s.Height - 2 * verticalMargin);
            var spacer = Spacers.Constant(spacing);
            var sizeCombiner = SizeCombiners.WrappingRow(true, true);
            // The row starts its content at the left, uses a wrapping combiner bound to the passed
            // width and height, and uses the None overflow handling.
            return new MeasureFamilyRow(sizer, spacer, sizeCombiner, HorizontalAlignmentEnum.Left, childVerticalAlignment, OverflowHandlings.None);
        }

        /// <summary>
        /// Used for ExpressionUIStateLists with VerticalAlignment set to Baseline.
        /// </summary>
        static MeasureFamilyRowBaseline _BaselineRow;
        /// <summary>
        /// Creates a new family on each call with the given horizontal alignment.
        /// </summary>
        public static MeasureFamilyRowBaseline BaselineRow(HorizontalAlignmentEnum horizont) => new MeasureFamilyRowBaseline(horizont);

        public static MeasureFamilyRow SpacedAskingRow(float spacing = 0, VerticalAlignmentEnum childVerticalAlignment = VerticalAlignmentEnum.Center,
            HorizontalAlignmentEnum contentHorizontalAlignment = HorizontalAlignmentEnum.Left, MeasureRowOverflowHandling overflow = null, 
            bool constrainToPassedInWidth = true, bool constrainToPassedInHeight = true)
        {
            var sizer = Sizers.Ask;
            var spacer = Spacers.Constant(spacing);
            var sizeCombiner = SizeCombiners.WrappingRow(constrainToPassedInWidth, constrainToPassedInHeight);
            // A null overflow falls back to None; the two bools decide whether the wrapping
            // combiner is bound to the passed width and height.
            overflow = overflow ?? OverflowHandlings.None;
            return new MeasureFamilyRow(sizer, spacer, sizeCombiner, contentHorizontalAlignment
                , childVerticalAlignment, overflow);
        }

        /// <summary>
        /// Asks each child for its size and marks the child at slopIndex through OneSlop.
        /// </summary>
        public static IMeasureFamilyN SlopRow(int slopIndex, int spacing = 0)
        {
            var slopper = SlopGetters.OneSlop(slopIndex);
            var sizer = Sizers.Ask;
            var spacer = Spacers.Constant(spacing);
            return new MeasureFamilyRowAskChildrenWithSlopElements(sizer, spacer, slopper);
        }

        public static IMeasureFamilyN EqualWidthRow(float spacing = 0)
        {
            var slopper = SlopGetters.AllSlop;
            var spacer = Spacers.Constant(spacing);
            // This overload passes a null sizer and treats every child as slop. The other
            // EqualWidthRow takes a fixed item width and returns a MeasureFamilyRow instead.
            return new MeasureFamilyRowAskChildrenWithSlopElements(null, spacer, slopper);
        }

        public static IMeasureFamilyN SlopColumn(int slopIndex, int spacing = 0)
        {
            var slopper = SlopGetters.OneSlop(slopIndex);
            var sizer = Sizers.Ask;
            var spacer = Spacers.Constant(spacing);
            return new MeasureFamilyColumnAskChildrenWithSlopElements(sizer, spacer, slopper);
        }

        public static IMeasureFamilyN EqualHeightColumn(float spacing = 0)
        {
            var slopper = SlopGetters.AllSlop;
            var spacer = Spacers.Constant(spacing);
            return new MeasureFamilyColumnAskChildrenWithSlopElements(null, spacer, slopper);
        }

        public static MeasureFamilyColumn SpacedAskingColumn(float spacing = 0, HorizontalAlignmentEnum childHorizontalAlignment = HorizontalAlignmentEnum.Left,
            VerticalAlignmentEnum contentVerticalAlignment = VerticalAlignmentEnum.Top,
            MeasureRowOverflowHandling overflow = null,
            bool expandChildWidthToFill = false, Func<SizeF, ILayoutNode, int, int, SizeF> sizer = null
            , Func<SizeF, IEnumerable<SizeF>,SizeF> sizeCombiner = null)
        {
            // Each null argument gets a default: the asking sizer, a wrapping column combiner
            // bound on both axes, and None overflow. MeasureFamilyColumn takes content vertical
            // alignment before child horizontal alignment, the reverse of this method's
            // parameters.
            sizer = sizer ?? Sizers.Ask;
            var spacer = Spacers.Constant(spacing);
            sizeCombiner = sizeCombiner ?? SizeCombiners.WrappingColumn(true, true);
            overflow = overflow ?? OverflowHandlings.None;
            return new MeasureFamilyColumn(sizer, spacer, sizeCombiner, contentVerticalAlignment, childHorizontalAlignment, overflow, expandChildWidthToFill);
        }

        /// <summary>
        /// These three are built once, when the class is first used, and shared by every caller, so
        /// setting their alignment properties would change them for all users.
        /// </summary>
        public static MeasureFamilyFromFunctions AskingRow { get; } = SpacedAskingRow(0, VerticalAlignmentEnum.Center);

        /// <summary>
        /// Same as AskingRow, except the combiner is not bound to the passed-in width.
        /// </summary>
        public static MeasureFamilyFromFunctions AskingRowUnboundedWidth { get; } = SpacedAskingRow(0, VerticalAlignmentEnum.Center, HorizontalAlignmentEnum.Left, null, false, true);

        public static MeasureFamilyColumn AskingColumn { get; } = SpacedAskingColumn(0, HorizontalAlignmentEnum.Left, VerticalAlignmentEnum.Top);

        /// <summary>
        /// Baseline vertical alignment gets a new baseline row. Any other value gets an asking row
        /// with proportional-width overflow: it is built with Baseline and Left, then both are
        /// overwritten with the list's alignments. For example, Top with Center gives children
        /// aligned to the top and content centered horizontally.
        /// </summary>
        public static IMeasureFamilyN ExpressionRowForUIState(ExpressionUIStateList list)
        {
            var vertical = list.GetVerticalAlignmentViaSS();
            var horizont = list.GetHorizontalAlignmentViaSS();
            IMeasureFamilyN result;
            if (vertical == VerticalAlignmentEnum.Baseline) result = BaselineRow(horizont);
            else
            {
                var notBaselineRow = SpacedAskingRow(0, VerticalAlignmentEnum.Baseline, HorizontalAlignmentEnum.Left, OverflowHandlings.ProportionalWidth);
                notBaselineRow.ContentHorizontalAlignment = horizont;
                notBaselineRow.ChildVerticalAlignment = vertical;
                result = notBaselineRow;
            }
            return result;
        }
    }
}

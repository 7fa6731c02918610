/*
 * Lines children up along a shared ascent line. Measuring asks each child to measure at the full
 * available size, then arranges it right away at its measured size so it already has a rectangle.
 * The parent's width is the sum of the child widths. Its height is the larger of the tallest child
 * and the rounded-up shared ascent plus descent. Arranging sets children left to right with no
 * gaps, then moves them all right by a truncated alignment share of the leftover width.
 */
using Zenmerio.Common.Debugging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    public class MeasureFamilyRowBaseline : DefaultMeasureFamilyN
    {
        public HorizontalAlignmentEnum HorizontalAlignment { get; set; }

        public MeasureFamilyRowBaseline(HorizontalAlignmentEnum horizont)
        {
            HorizontalAlignment = horizont;
        }

        public override void MeasureChildren(ILayoutNode node, SizeF internalAvailable)
        {
            node.MeasureChildrenWithSizer(Sizers.Ask, internalAvailable);
            foreach (var child in node.GetLayoutNodeChildren())
            {
                // Giving each child an arranged rectangle now lets UnadjustedArrangeChildren later
                // move it by translation when its size is unchanged.
                child.Arrange(child.Measured.ToRectangleF());
            }
        }

        public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(ILayoutNode parent, SizeF internalAvailable)
        {
            var totalWidth = 0f;

            float maxMinAscent = parent.GetLayoutNodeChildren().GetMaxMinAscent();
            float maxMinDescent = parent.GetLayoutNodeChildren().GetMaxMinDescent();
            float height = 0;
            foreach (var child in parent.GetLayoutNodeChildren())
            {
                height = Math.Max(height, child.Measured.Height);
                totalWidth = totalWidth + child.Measured.Width;
            }

            // Example: ascent 10.2 and descent 3.4 round up to 11+4=15; with a tallest child of 14
            // the height is 15.
            height = (float)Math.Max(height, Math.Ceiling(maxMinAscent) + Math.Ceiling(maxMinDescent));
            return new SizeF(totalWidth, height);
        }
        public int DebugCount = 0;
        public override void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, IEnumerable<ILayoutNode> children)
        {
            float maxMinAscent = children.GetMaxMinAscent();
            float maxMinDescent = children.GetMaxMinDescent();
            float availableHeight = internalAvailable.Height;

            // When the shared ascent and descent together exceed the available height, both are
            // scaled down before positioning.
            if (maxMinAscent + maxMinDescent > availableHeight)
            {
                maxMinAscent *= (availableHeight / (maxMinAscent + maxMinDescent));
                maxMinDescent *= (availableHeight / (maxMinAscent + maxMinDescent));
            }

            float childX = 0;

            foreach (var child in children)
            {
                float childY;

                // Children that do not implement IGetMinAscent get NaN and fall through to
                // vertical centering.
                var asc = ((child as IGetMinAscent)?.GetMinAscent()) ?? float.NaN;

                if (float.IsNaN(asc))
                {

                    childY = (availableHeight - child.Measured.Height) / 2;
                }
                else
                {
                    // Puts the child's ascent on the shared line; shared ascent 12 and child
                    // ascent 8 give y=4.
                    childY = maxMinAscent - asc;
                }

                var rect = new RectangleF(childX, childY, child.Measured.Width, child.Measured.Height);
                {
                    var a = child.GetArranged();
                    // When the size is unchanged and the child is an IElement, it is moved to the
                    // new location instead of being arranged again.
                    if (a.Size == rect.Size && child is IElement)
                    {
                        ((IElement)child).TranslateArranged(rect.Location.Minus(a.Location));
                    }
                    else
                    {
                        child.Arrange(rect);
                    }
                }
                
                // The next child starts at this one's right edge, so there is no spacing.
                childX = rect.Right;
            }

            var horizontalAlignmentMultiplier = HorizontalAlignment;

            // The int cast truncates toward zero; leftover 25 with a multiplier of 0.5 gives 12.5
            // and then 12. A negative leftover gives no shift.
            var egg = (float)(int)((internalAvailable.Width - childX) * HorizontalAlignmentAdditions.Multiplier(horizontalAlignmentMultiplier));

            if (egg > 0)
            {
                foreach (var child in children)
                {
                    child.TranslateArranged(egg, 0.0f);
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{

    /// <summary>
    /// Measures a line along one axis, the variable one, while the other axis stays fixed. The
    /// getters decide whether each of these is width or height.
    /// </summary>
    public static class MeasureFamilyLineHelpers
    {
        /// <summary>
        /// Basic function to measure a line of histo layout nodes.
        /// </summary>
        public static void GenericMeasureChildrenLine(SizeF internalAvailable, IEnumerable<ILayoutNode> children, Func<SizeF, ILayoutNode, int, int, SizeF> childSizer, Func<SizeF, ILayoutNode, int, int, bool> childSlop, Func<SizeF, int, int, float> spacer, Func<SizeF, float> variableGetter, Func<SizeF, float> fixedGetter, Func<float, float, SizeF> measureCreator)
        {
            var fixedAvailable = fixedGetter.Invoke(internalAvailable); 
            var count = children.Count(); 
                
            var i = 0; 
            var slopCount = 0; 

            var sizedSum = 0f;
            var spacingSum = 0f; 
                
            var last = children.LastOrDefault();

            foreach (var child in children)
            {
                // Spacing is counted only before a child that is not the last, so n children add
                // n-1 gaps.
                if (child != last)
                {
                    var space =  spacer.Invoke(internalAvailable, i, count);

                    spacingSum += space;
                }

                // Slop children are skipped in this pass and later share whatever length is left.
                if (childSlop.Invoke(internalAvailable, child, i, count))
                {
                    slopCount++;
                }
                else
                {
                    var sized = childSizer.Invoke(internalAvailable, child, i, count);
                    //figuring out the width of things;
                    child.Measure(sized); 
                    var childMeasured = child.Measured;
                    var childValue = variableGetter.Invoke(childMeasured);
                    sizedSum += childValue;
                }
                // Every child, slop or not, takes the next index, so the slop getter and the
                // spacer see each child's own position.
                i++;
            }
                

            if (slopCount > 0)
            {
                // Leftover is the available length minus the sized children and the gaps, e.g. 100
                // - 70 - 6 = 24. A full or overfull line gives 0.
                var remainder = variableGetter.Invoke(internalAvailable) - sizedSum-spacingSum;
                if (remainder <= 0)
                {
                    remainder = 0; 
                }
                // Splits the leftover evenly, giving one extra unit to the first few slop
                // children. For 25 over 2 children, threshold is 12 and plus is 1, so they get 13
                // and 12.
                var threshold = (int) (remainder / slopCount);
                int plus = FloatAdditions.RoundToInt(remainder - threshold * slopCount);
                var j = 0;
                var k = 0;
                foreach (var child in children)
                {
                    var isSlop = childSlop.Invoke(internalAvailable, child, k, count);
                    k++;
                    if (isSlop)
                    {
                        var thresh = threshold;
                        if (j < plus)
                        {
                            thresh++;
                        }
                        j++;

                        // Each slop child gets the whole fixed extent and its share of the
                        // variable length.
                        var m = measureCreator.Invoke(fixedAvailable, thresh);
                        child.Measure(m);
                    }
                }
            }
        }

        /// <summary>
        /// Places children one after another along the variable axis, each at its measured size,
        /// with the gap from spacer between each child and the next, as measuring counts them.
        /// </summary>
        public static void GenericUnadjustedArrangeChildrenLine(IEnumerable<ILayoutNode> children, SizeF internalAvailable, Func<SizeF, int, int, float> spacer, Func<SizeF, float> variableGetter, Func<SizeF, float> fixedGetter, Func<float, float, PointF> pointMaker, Func<float, float, float> oppositeDirectionCoordFinder)
        {
            var fixedAvailable = fixedGetter.Invoke(internalAvailable);
            var currentVariable = 0f;
            var runningIndex = 0;

            var count = children.Count(); 

            foreach (var child in children)
            {
                if (runningIndex > 0)
                {
                    var space = spacer.Invoke(internalAvailable, runningIndex - 1, count);
                    currentVariable += space;
                }

                var measured = child.Measured;

                var fixedMeasured = fixedGetter.Invoke(measured);
                var variableMeasured = variableGetter.Invoke(measured);

                //This sometimes gets exactly the width or height, and sometimes just the to part, based on what got passed in. 
                var currentFixed = oppositeDirectionCoordFinder.Invoke(fixedAvailable, fixedMeasured);
                
                    
                var newPoint = pointMaker.Invoke(currentFixed, currentVariable);
                
                RectangleF newRectangle = new RectangleF(newPoint, measured);
                child.Arrange(newRectangle);
                currentVariable += variableMeasured;
                runningIndex++;
            }
        }
    }
}

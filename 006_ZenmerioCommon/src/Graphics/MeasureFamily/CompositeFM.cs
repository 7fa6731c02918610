/*
 * Tries a list of two-child strategies in order and uses the first one whose MeasureTree result is
 * not NaN. Measuring and arranging each run this search separately. Mode calls MeasureTree again
 * on the candidates, so on arrange the children's Measured sizes come from the chosen strategy
 * before it positions them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Zenmerio.Common.Graphics.MeasureFamily
{
    internal class CompositeFM : MeasureFamily2
    {
        public List<IMeasureFamily2> Strategies { get; set; }

        public CompositeFM(List<IMeasureFamily2> strategies)
        {
            Strategies = strategies;
        }

        public IMeasureFamily2 Mode(SizeF internalAvailable, ILayoutNode child1, ILayoutNode child2)
        {
            // List order is priority: earlier strategies win whenever they fit.
            foreach (var strategy in Strategies)
            {
                var result = strategy.MeasureTree(internalAvailable, child1, child2);

                if (!SizeFAdditions.IsNaN(result))
                {
                    return strategy;
                }
            }

            // Null when no strategy fits or the list is empty.
            return null;
        }

        public CompositeFM(params IMeasureFamily2[] strategies) : this(strategies.ToList())
        {
        }

        public override SizeF MeasureTree(SizeF internalAvailable, ILayoutNode child1, ILayoutNode child2)
        {
            // Stays NaN for an empty list; when every strategy fails, the last strategy's NaN is
            // returned.
            var value = SizeFAdditions.NaN;
            foreach (var strategy in Strategies)
            {
                value = strategy.MeasureTree(internalAvailable, child1, child2);

                if (!SizeFAdditions.IsNaN(value))
                {
                    break;
                }
            }

            return value;
        }

        public override void UnadjustedArrangeChildren(SizeF internalAvailable, ILayoutNode parent, ILayoutNode child1, ILayoutNode child2)
        {
            var strategy = this.Mode(internalAvailable, child1, child2);

            // With no fitting strategy the children are left arranged as they were.
            if (strategy != null)
            {
                strategy.UnadjustedArrangeChildren(internalAvailable, parent, child1, child2);
            }
        }
    }
}

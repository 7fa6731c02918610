/*
 * Hands a pair of leaves to a pair visitor through the second leaf, which accepts it in reversed
 * order with the first leaf as partner.
 */
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal static class IPairVisitorAdditions
    {
        public static void VisitPair(this ILeafPairVisitor visitor, IWrapper leaf1, IWrapper leaf2)
        {
            ((IPairVisitorAccepter)leaf2).AcceptReversed(visitor, leaf1);
        }
    }
}

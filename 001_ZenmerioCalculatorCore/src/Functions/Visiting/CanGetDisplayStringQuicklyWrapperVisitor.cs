/*
 * Decides whether a wrapper's display string can be produced without a long wait. A big integer
 * beyond either size bound gives false, a fraction needs both its parts to pass, and every other
 * wrapper gives true.
 */
using Zenmerio.Common;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class CanGetDisplayStringQuicklyWrapperVisitor : DefaultWrapperVisitor<bool>
    {
        public override bool DefaultVisit(IWrapper wrapper) => true;

        public override bool Visit(BigIntegerWrapper wrapper)
        {
            BigInteger bigInteger = wrapper.GetPayload();
            // Both comparisons are strict, so a value exactly equal to either limit still counts
            // as quick.
            if (bigInteger > BigIntegerAdditions.WillTakeAWhileToGetString) return false;
            if (bigInteger < BigIntegerAdditions.NegativeWillTakeAWhileToGetString) return false;
            return true;
        }

        public override bool Visit(FractionWrapper wrapper)
        {
            return (Visit(wrapper.GetNumerator()) && Visit(wrapper.GetDenominator()));
        }
    }
}

/*
 * Pulls one outer minus sign off a wrapper and returns the sign-free value with the number of
 * negations removed, 0 or 1. Negative integers, doubles and fractions are flipped to positive, and
 * a Negation function node yields its argument. Complex values that convert to doubles are treated
 * as doubles, and everything else comes back unchanged with 0.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Functions.Visiting;
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal class NegationSimplifyVisitor : DefaultWrapperVisitor<(IWrapper, int)>
    {
        public NegationSimplifyVisitor()
        {
        }

        public override (IWrapper, int) DefaultVisit(IWrapper wrapper)
        {
            return (wrapper, 0);
        }

        public override (IWrapper, int) Visit(BigIntegerWrapper wrapper)
        {
            BigInteger dv = wrapper.GetPayload();
            return dv < 0
                ? (Wrappers.BigInteger(-dv), 1)
                : (wrapper, 0);
        }

        public override (IWrapper, int) Visit(DoubleWrapper wrapper)
        {
            double dv = wrapper.GetPayload();
            return dv < 0d
                ? (Wrappers.Double(-dv), 1)
                : (wrapper, 0);
        }

        public override (IWrapper, int) Visit(ComplexWrapper wrapper)
        {
            // The conversion gives null for values that cannot become a double. Those fall to the
            // default result: the value unchanged, with 0.
            var doubles = wrapper.ToDoubleWrapper(WrapperConversionType.Default);
            return doubles != null
                ? Visit(doubles)
                : base.Visit(wrapper);
        }

        public override (IWrapper, int) Visit(FractionWrapper wrapper)
        {
            // Only the numerator's sign is tested, so -3/4 gives (3/4, 1).
            return wrapper.GetNumerator().GetPayload() < 0
                ? (Wrappers.BigFraction(wrapper.GetPayload().GetNegation(), null), 1)
                : (wrapper, 0);
        }

        public override (IWrapper, int) Visit(FunctionWrapper wrapper)
        {
            // Only one level is removed. For -(-x) the result is (-x, 1), and the inner negation
            // is left for the caller.
            return wrapper.GetPayloadFunction() is Negation
                ? (wrapper.GetPayloadArguments()[0], 1)
                : base.Visit(wrapper);
        }
    }
}

/*
 * Mirrors the list-scalar strategy with the scalar as the left operand, so for an order-sensitive
 * function each result is F2(scalar, element); ScalarListStrategies holds one shared Each
 * instance.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Functions
{
    internal static class ScalarListStrategies
    {
        public static ScalarListStrategy Each { get; } = new ScalarListStrategyEach();
    }

    internal abstract class ScalarListStrategy
    {
        public abstract IWrapper F(UnwrappingFunction function, Wrapper scalar, ListWrapper list);
    }

    internal class ScalarListStrategyEach : ScalarListStrategy
    {
        public override IWrapper F(UnwrappingFunction function, Wrapper scalar, ListWrapper list)
        {
            var ret = new ListWrapper();

            // Empty input gives an empty list, and results are cloned and kept in input order.
            foreach (var element in list)
            {
                var result = function.F2(scalar, element);
                var cloned = result.CloneIWrapper();
                ret.Add(cloned);
            }

            return ret;
        }
    }
}

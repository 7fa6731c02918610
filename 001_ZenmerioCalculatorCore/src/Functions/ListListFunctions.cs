/*
 * Applies a binary function between each element of a list and one scalar, with the list element
 * as the left operand; ListScalarStrategies exposes one shared Each instance.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Functions
{
    internal abstract class ListScalarStrategies
    {
        protected ListScalarStrategies()
        {
        }

        public static ListScalarStrategy Each { get; } = new ListScalarStrategyEach();
    }

    internal abstract class ListScalarStrategy
    {
        protected ListScalarStrategy()
        {
        }

        public abstract IWrapper F(UnwrappingFunction function, ListWrapper list, Wrapper scalar);
    }

    internal class ListScalarStrategyEach : ListScalarStrategy
    {
        public override IWrapper F(UnwrappingFunction function, ListWrapper list, Wrapper scalar)
        {
            var ret = new ListWrapper();

            // An empty list gives an empty list without calling F2. Otherwise results keep the
            // input order, and each is cloned before it is added.
            foreach (var element in list)
            {
                var result = function.F2(element, scalar);
                var cloned = result.CloneIWrapper();
                ret.Add(cloned);
            }

            return ret;
        }
    }
}

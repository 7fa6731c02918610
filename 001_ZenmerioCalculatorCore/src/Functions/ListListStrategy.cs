/*
 * Declares the abstract step that combines two list wrappers through an unwrapping function, along
 * with shared single instances of two concrete strategies.
 */
namespace Zenmerio.Calculator.Core.Functions
{
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;
    using Zenmerio.Calculator.Core.Functions.Visiting;

    internal static class ListListStrategies
    {
        public static ListListStrategy Each { get; } = new ListListStrategyEach();

        public static ListListStrategy EachWithCheck { get; } = new ListListStrategyEachWithCheck();
    }

    internal abstract class ListListStrategy
    {
        public abstract IWrapper F(UnwrappingFunction function, ListWrapper list1, ListWrapper list2);
    }
}

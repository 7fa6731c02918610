/*
 * Computes the dot product of two list arguments. It calls ListWrapper.DotProduct on the first
 * list with the second and stores the returned wrapper as the result.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.TreeTokens;

    class DotProduct : UnwrappingFunction
    {
        protected override void Fll(ListWrapper list1, ListWrapper list2)
        {
            var dot = list1.DotProduct(list2);
            _SetResultWrapper(dot);
        }

        public override int MinimumNumberOfArguments => 2;
        public override string FunctionName => "Dot product";
        public override string GetParserName() => "DotProduct";
    }
}

/*
 * Returns the CloneIWrapper result of its argument. It does this both from DefaultVisit, for any
 * wrapper type, and from the one-argument F1 entry point.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.TreeTokens;

    class Identity : UnwrappingFunction
    {
        public override void DefaultVisit(IWrapper xWrapper)
        {
            var clone = xWrapper.CloneIWrapper();
            _SetResultWrapper(clone);
        }

        public override string FunctionName => "Identity";
        public override string GetParserName() => "Identity";

        public override IWrapper F1(IWrapper x)
        {
            return x.CloneIWrapper();
        }
    }
}

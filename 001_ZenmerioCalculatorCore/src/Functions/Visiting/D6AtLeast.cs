/*
 * Passes two real inputs to FunctionImplementations.D6AtLeast and stores its value. The function
 * declares itself possibly discontinuous, so callers cannot assume continuity.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class D6AtLeast : UnwrappingFunction
    {
        protected override void Fxx(double x, double y)
        {
            var result = FunctionImplementations.D6AtLeast(x, y);
            _SetResult(result);
        }

        public override string FunctionName => "D6AtLeast";

        public override string GetParserName()
        {
            return "D6AtLeast";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.MaybeNotContinuous;
        }
    }
}

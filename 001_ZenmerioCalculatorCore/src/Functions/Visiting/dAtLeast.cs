/*
 * Passes three real inputs, in order, to FunctionImplementations.DAtLeast and stores its value.
 * The function declares itself possibly discontinuous, so callers cannot assume continuity.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class DAtLeast : UnwrappingFunction
    {
        protected override void Fxxx(double x, double y, double z)
        {
            var result = FunctionImplementations.DAtLeast(x, y, z);
            _SetResult(result);
        }

        public override string FunctionName => "DAtLeast";

        public override string GetParserName()
        {
            return "DAtLeast";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.MaybeNotContinuous;
        }
    }
}

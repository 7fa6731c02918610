/*
 * Evaluates cumNormDist from FunctionImplementations on a real input and stores the result; the
 * function declares itself continuous.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class CumNormDist : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            var result = cumNormDist(x);
            _SetResult(result);
        }

        public override string FunctionName => "cumNormDist";

        public override string GetParserName()
        {
            return "CumNormDist";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.Continuous;
        }
    }
}

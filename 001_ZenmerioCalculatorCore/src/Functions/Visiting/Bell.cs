/*
 * Evaluates the bell function on real inputs by handing the value to FunctionImplementations.bell
 * and storing what it returns. Only the real path is overridden, so other input kinds fall to the
 * base class handling.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class Bell : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            var result = FunctionImplementations.bell(x);
            _SetResult(result);
        }

        public override string FunctionName => "bell";

        public override string GetParserName()
        {
            return "Bell";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.Continuous;
        }
    }
}

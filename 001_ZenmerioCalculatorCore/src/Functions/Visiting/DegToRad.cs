/*
 * Converts a real angle from degrees to radians via degToRad, imported by the static using of
 * FunctionImplementations. It does not consult the window model's angle mode and declares itself
 * continuous.
 */
using System.Resources;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class DegToRad : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            var result = degToRad(x);
            _SetResult(result);
        }

        public override string FunctionName => "degress to radians";

        public override string GetParserName()
        {
            return "DegToRad";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.Continuous;
        }
    }
}

/*
 * Wraps cSoundInAir, brought in by the static using of FunctionImplementations, as a one-argument
 * real function. It reports itself as possibly discontinuous, so callers may not assume
 * continuity.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;

namespace Zenmerio.Calculator.Core.Functions.Visiting 
{
    internal class CSoundInAir : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            var result = cSoundInAir(x);
            _SetResult(result);
        }

        public override string FunctionName => "speed of sound in air";
        public override string GetParserName()
        {
            return "CSoundInAir";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.MaybeNotContinuous;
        }
    }
}

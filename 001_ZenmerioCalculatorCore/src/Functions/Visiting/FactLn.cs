/*
 * Evaluates the natural log of the factorial for a real argument through
 * FunctionImplementations.factLn. It reports the function to continuity checks as maybe not
 * continuous.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.Parser;

    class FactLn : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            double d = FunctionImplementations.factLn(x);
            _SetResult(d);
        }

        public override string FunctionName => "natural log of factorial";
        public override string GetParserName() => "factLn";

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.MaybeNotContinuous;
        }
    }
}

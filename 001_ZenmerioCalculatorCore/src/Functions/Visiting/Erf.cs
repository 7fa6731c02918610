/*
 * Evaluates the error function on a real argument by passing the double to
 * FunctionImplementations.erf and setting the returned value as the result.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.Parser;

    class Erf : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            double d = FunctionImplementations.erf(x);
            _SetResult(d);
        }

        public override string FunctionName => "erf";
        public override string GetParserName() => "Erf";
    }
}

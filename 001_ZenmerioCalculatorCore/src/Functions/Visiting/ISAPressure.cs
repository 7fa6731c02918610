/*
 * Passes a real argument to FunctionImplementations.ISAPressure and sets the returned
 * standard-atmosphere pressure as the function's result.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.Parser;

    class ISAPressure : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            double pressure = FunctionImplementations.ISAPressure(x);
            _SetResult(pressure);
        }

        public override string FunctionName => "ISA pressure";
        public override string GetParserName() => "isaPressure";

    }
}

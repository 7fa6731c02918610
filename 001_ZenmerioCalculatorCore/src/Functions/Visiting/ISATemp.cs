/*
 * Passes a real argument to FunctionImplementations.ISATemp and sets the returned
 * standard-atmosphere temperature as the result.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.Parser;

    class ISATemp : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            double temp = FunctionImplementations.ISATemp(x);
            _SetResult(temp);
        }

        public override string FunctionName => "ISA temperature";
        public override string GetParserName() => "isaTemp";
    }
}

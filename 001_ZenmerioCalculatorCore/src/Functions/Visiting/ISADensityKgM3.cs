/*
 * Passes a real argument to FunctionImplementations.ISADensityKgM3 and sets the returned density,
 * in kilograms per cubic metre, as the result.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.Parser;

    class ISADensityKgM3 : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            double d = FunctionImplementations.ISADensityKgM3(x);
            _SetResult(d);
        }

        public override string FunctionName => "ISA Density in Kg per cubic meter";
        public override string GetParserName() => "IsaDensityKgM3";
    }
}

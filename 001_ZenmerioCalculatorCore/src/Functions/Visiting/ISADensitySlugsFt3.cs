/*
 * Passes a real argument to FunctionImplementations.ISADensitySlugsFt3 and sets the returned
 * density, in slugs per cubic foot, as the result.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.Parser;

    class ISADensitySlugsFt3 : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            double d = FunctionImplementations.ISADensitySlugsFt3(x);
            _SetResult(d);
        }

        public override string FunctionName => "ISA Density in slugs per cubic foot";
        public override string GetParserName() => "IsaDensitySlugsFt3";
    }
}

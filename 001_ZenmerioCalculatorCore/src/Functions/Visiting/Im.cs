/*
 * Returns the imaginary part of a number. A real input gives 0 and a complex input gives its
 * Imaginary component. NaN in either form stays NaN instead of becoming 0.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Zenmerio.Common;

    class Im : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            if (double.IsNaN(x))
            {
                _SetResult(x);
                return;
            }

            _SetResult(0);
        }

        protected override void Fz(System.Numerics.Complex z)
        {
            if (z.IsNaN())
            {
                _SetResult(double.NaN);
                return;
            }

            var im = z.Imaginary;
            _SetResult(im);
            
        }

        public override string FunctionName => "imaginary part";
        public override string GetParserName() => "Im";
    }
}

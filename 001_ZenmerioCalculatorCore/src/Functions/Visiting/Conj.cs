/*
 * Returns the complex conjugate. Real inputs come back unchanged, and complex inputs have their
 * imaginary part negated; e.g. 3 + 4i becomes 3 − 4i.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class Conj : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            _SetResult(x);
        }
        protected override void Fz(Complex z)
        {
            var result = Complex.Conjugate(z);
            _SetResult(result);
        }

        public override string FunctionName => "complex conjugate";

        public override string GetParserName()
        {
            return "Conj";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.Continuous;
        }
    }
}

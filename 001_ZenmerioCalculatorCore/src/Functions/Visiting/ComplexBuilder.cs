/*
 * Builds a complex number from two reals, the first becoming the real part and the second the
 * imaginary part; e.g. (3, 4) gives 3 + 4i.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class ComplexBuilder : UnwrappingFunction
    {
        public override string FunctionName => "Complex";

        public override string GetParserName()
        {
            return "ComplexBuilder";
        }

        protected override void Fxx(double x, double y)
        {
            var result = new Complex(x, y);
            _SetResult(result);
        }
    }
}

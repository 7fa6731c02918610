/*
 * Returns x when it lies within the inclusive range y to z, and NaN otherwise, so (5, 1, 10) gives
 * 5 and (11, 1, 10) gives NaN.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    class LimitRange : UnwrappingFunction
    {
        protected override void Fxxx(double x, double y, double z)
        {
            if (x >= y && x <= z)
                _SetResult(x);
            else _SetResult(double.NaN);
        }
        public override string FunctionName => "LimitRange";
        public override string GetParserName() => "RestrictRange";
    }
}

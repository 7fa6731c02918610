/*
 * Passes three real inputs, in order, to FunctionImplementations.DExactly and stores its value as
 * the result.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class DExactly : UnwrappingFunction
    {
        protected override void Fxxx(double x, double y, double z)
        {
            var result = FunctionImplementations.DExactly(x, y, z);
            _SetResult(result);
        }

        public override string FunctionName => "DExactly";

        public override string GetParserName()
        {
            return "DExactly";
        }
    }
}

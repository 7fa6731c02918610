/*
 * Hands three real inputs, in order, to FunctionImplementations.DMSToDeg and stores its value as
 * the result.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class DMSToDeg : UnwrappingFunction
    {
        protected override void Fxxx(double x, double y, double z)
        {
            var result = FunctionImplementations.DMSToDeg(x, y, z);
            _SetResult(result);
        }

        public override string FunctionName => "DMSToDeg";

        public override string GetParserName()
        {
            return "DMSToDeg";
        }
    }
}

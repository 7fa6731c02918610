/*
 * Evaluates the inverse error function on a real argument via FunctionImplementations.invErf and
 * sets the returned double as the result.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.Parser;

    class InvErf : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            double d = FunctionImplementations.invErf(x);
            _SetResult(d);
        }

        public override string FunctionName => "inverse of error function";
        public override string GetParserName() => "InvErf";
    }
}

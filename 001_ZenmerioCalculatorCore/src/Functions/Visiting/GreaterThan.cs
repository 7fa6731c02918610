/*
 * Tests x > y for two doubles or two BigInteger fractions and sets the boolean result; the
 * fraction overload compares without floating point. It reports BooleanOpen continuity, where GEq
 * reports BooleanClosed.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.TreeTokens;

    class GreaterThan : Relation
    {
        protected override void Fxx(double x, double y)
        {
            var result = x > y;
            _SetResult(result);
        }

        protected override void Fff(Common.Maths.Numbers.Fraction<BigIntegerWrapper> x, Common.Maths.Numbers.Fraction<BigIntegerWrapper> y)
        {
            var result = x > y;
            _SetResult(result);
        }

        public override string FunctionName => "greater than";
        public override string GetParserName() => "GT";

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.BooleanOpen;
        }
    }
}

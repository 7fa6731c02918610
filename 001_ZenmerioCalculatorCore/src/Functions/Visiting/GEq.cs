/*
 * Tests x ≥ y for two doubles or two exact BigInteger fractions and sets a boolean result. It
 * reports BooleanClosed continuity, whereas the strict GreaterThan reports BooleanOpen.
 */
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    using Expressions.TreeTokens;

    class GEq : Relation
    {
        protected override void Fxx(double x, double y)
        {
            var result = x >= y;
            _SetResult(result);
        }

        protected override void Fff(Common.Maths.Numbers.Fraction<BigIntegerWrapper> x, Common.Maths.Numbers.Fraction<BigIntegerWrapper> y)
        {
            var result = x >= y;
            _SetResult(result);
        }

        public override string FunctionName => "greater than or equal to";
        public override string GetParserName() => "GEq";

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.BooleanClosed;
        }
    }
}

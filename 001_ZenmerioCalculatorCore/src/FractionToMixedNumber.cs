/*
 * Output form that shows a fraction result as a mixed number by attaching a mixed-number display
 * string to the fraction wrapper.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core
{
    internal class FractionToMixedNumber : OutputFormFunction
    {
        public FractionToMixedNumber()
            : base(true) {}
        public override string FunctionName
        {
            get { return "MixedNumber"; }
        }

        public override string GetParserName()
        {
            return "FractionToMixedNumber";
        }

        public override void Visit(FractionWrapper x)
        {
            string s = FractionAdditions.ToMixedNumberDisplayString(x.GetPayload());
            x.AttributeDisplayString = s;
            // The same wrapper is returned as the result; only its display string changes, so its
            // value stays a fraction.
            _SetResultWrapper(x);
        }
    }
}

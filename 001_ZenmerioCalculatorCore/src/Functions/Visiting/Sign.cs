/*
 * Gives the sign of a number: doubles go through Math.Sign, fractions are compared with zero, and
 * an undefined fraction is reported as an error instead of a result.
 */
using System;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Fraction = Zenmerio.Common.Maths.Numbers.Fraction<Zenmerio.Calculator.Core.Expressions.TreeTokens.BigIntegerWrapper>;
namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    class Sign : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            double result = Math.Sign(x);
            this._SetResult(result);
        }

        protected override void Ff(Fraction f)
        {
            if (f.IsNaN())
            {
                this._SetError("Sign of undefined number");
                return;
            }
            // The comparison of f with zero supplies the sign, so -3/4 gives a negative result and
            // 0/5 gives zero.
            var result = Fraction.Compare(f, f.GetZero());
            this._SetResult(result);
        }

        public override string FunctionName => "Sign";
        public override string GetParserName()
        {
            return "Sign";
        }

    }
}

/*
 * Computes cube roots for every numeric kind. Integers go through NRoot with root 3. Fractions try
 * exact roots of numerator and denominator before falling back to the base handling. Reals use
 * cbrt, and complex values use the principal root built from Arg.Sz. The class also supplies a
 * symbolic derivative and keeps the input's significant figures.
 */
using System.Resources;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Resources;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common;
using static Zenmerio.Calculator.Core.Expressions.Parser.FunctionImplementations;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class Cbrt : UnwrappingFunction
    {
        protected override void Fx(double x)
        {
            var answer = cbrt(x);
            _SetResult(answer);
        }

        public override IWrapper Derivative(IWrapper arg)
        {
            // Builds 1 / (3·cbrt(arg)²), the derivative of x^(1/3); e.g. at arg 8 this is 1/(3·4)
            // = 1/12.
            return FunctionWrappers.Inverse(
                FunctionWrappers.Product(
                    Wrappers.BigInteger(3),
                    FunctionWrappers.Square(
                        FunctionWrappers.FromFunctionAndArgs(
                            FunctionLookups.Cbrt(),
                            arg
                        )
                    )
                )
            );
        }
        
        protected override void FBig(BigInteger big)
        {
            // A fresh NRoot does the work, and its result wrapper, of whatever kind, becomes this
            // function's result.
            var n = new NRoot();
            n.FBigBig(3, big);
            var wrapper = n.GetResult();
            _SetResultWrapper(wrapper);
        }
        
        protected override void Ff(Fraction<BigIntegerWrapper> f)
        {
            /* If input is perfect cubes, we have a better algorithm. */
            var t = f.Simplify();
            var n = t.Numerator.GetPayload();
            var d = t.Denominator.GetPayload();
            FBig(n);
            // FBig writes this instance's result, so the numerator root must be read before the
            // second FBig call overwrites it. E.g. 8/27 gives 2 then 3, stored as the fraction
            // 2/3. If either root is not a BigIntegerWrapper, the simplified fraction goes to the
            // base path.
            if (GetResult() is BigIntegerWrapper nc)
            {
                var nr = nc.GetPayload();
                FBig(d);
                if (GetResult() is BigIntegerWrapper dc)
                {
                    var dr = dc.GetPayload();
                    _SetResultFraction(nr, dr);
                    return;
                }
            }

            base.Ff(t);
            return;
        }
        
        //http://math.stackexchange.com/questions/2228/how-to-calculate-cubic-roots-of-a-complex-number
        public static Complex Sz(Complex z)
        {
            Complex output;
            // Handled first because Arg.Sz returns NaN for zero.
            if (z == Complex.Zero)
            {
                output = Complex.Zero;
            }
            else
            {
                var r = cbrt(Complex.Abs(z));
                // Principal root: for −8, r is 2 and theta is π/3, giving about 1 + 1.732i rather
                // than −2.
                var theta = Arg.Sz(z, AngleMode.Radians) / 3.0;
                output = Complex.FromPolarCoordinates(r, theta);
            }
            return output;
        }
        protected override void Fz(Complex z)
        {
            var result = Sz(z);
            _SetResult(result);
        }

        protected override int GetNSigFigsForResult(SigFigDouble x, double output)
        {
            // The result keeps the input's significant-figure count unchanged.
            return x.SigFigs;
        }

        public override string FunctionName => "cube root";

        public override string GetParserName()
        {
            return "cbrt";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.Continuous;
        }
    }
}

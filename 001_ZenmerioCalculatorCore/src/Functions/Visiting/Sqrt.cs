/*
 * Square root for the calculator: real inputs below zero give a purely imaginary complex result,
 * complex inputs use Complex.Sqrt, and non-negative perfect-square integers stay exact integers
 * while other integers fall back to the base handling. It also supplies its own symbolic
 * derivative, keeps the input's significant figures and declares itself continuous.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    class Sqrt : UnwrappingFunction
    {
        /// <summary>
        /// The derivative is built as an expression tree around a fresh sqrt node of arg rather
        /// than evaluated, so the result stays symbolic.
        /// </summary>
        public override IWrapper Derivative(IWrapper arg)
        {
            //d/dx x^(1/2) = 1/(2 sqrt(x))
            return FunctionWrappers.Inverse(FunctionWrappers.Product(Wrappers.BigInteger(2), FunctionWrappers.FromFunctionAndArgs(
                FunctionLookups.Sqrt(),
                arg
            )));

        }

        protected override void Fx(double x)
        {
            // Negative x maps to i times sqrt(-x); for example, -4 gives 0 + 2i. NaN also takes
            // this branch and is passed on negated.
            if (double.IsNaN(x) || x < 0)
            {
                var imaginary = FunctionImplementations.sqrt(-x);
                this._SetResult(new Complex(0, imaginary));
            }
            else
            {
                var result = FunctionImplementations.sqrt(x);
                this._SetResult(result);
            }
        }

        protected override void Fz(Complex z)
        {
            Complex result = Complex.Sqrt(z);
           this._SetResult(result);
        }

        protected override void FBig(BigInteger big)
        {
            // Only non-negative integers try the exact route: 49 gives 7 with remainder 0 and is
            // returned as an integer, while 50 (remainder 1) and any negative value go to
            // base.FBig.
            if (big >= 0)
            {
                var result = big.BigSqrt(out BigInteger remainder);
                if (remainder == 0)
                {
                    this._SetResult(result);
                    return;
                }
            }
            base.FBig(big);
        }

        /// <summary>
        /// The result keeps exactly as many significant figures as the input, whatever the output
        /// value.
        /// </summary>
        protected override int GetNSigFigsForResult(SigFigDouble x, double output)
        {
            return x.SigFigs;
        }

        public override string FunctionName => "square root";
        public override string GetParserName()
        {
            return "sqrt";
        }

        /// <summary>
        /// Reports the function as continuous for every input index and argument count.
        /// </summary>
        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            return ContinuityType.Continuous;
        }
    }
}

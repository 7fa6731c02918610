/*
 * Implements division for the expression tree, covering fractions, complex and real numbers,
 * list-by-scalar division and partial derivatives. The fraction, complex, real and list paths each
 * reject a zero divisor with a Division by Zero error, and the complex path also reports underflow
 * and overflow. It prints as the infix operator / and keeps the smaller significant-figure count
 * of its operands.
 */
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;
using Zenmerio.Common;
using System;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    internal class Divide: UnwrappingFunction, IInfixOperatorFormat
    {
        public override void FBigBig(BigInteger x, BigInteger y)
        {
            // Integer pairs get no special case here and go straight to the base handling.
            base.FBigBig(x, y);
        }
        public override SimplificationModel SimplificationModel => SimplificationModels.Divide;
        
        protected override void Fff(Fraction<BigIntegerWrapper> x, Fraction<BigIntegerWrapper> y)
        {
            // A NaN divisor gives NaN; exact division by zero is an error, as on the double and
            // complex paths.
            if (y.IsNaN())
            {
                _SetResult(double.NaN);
                return;
            }
            if (y.IsZero())
            {
                _SetError("Division by Zero");
                return;
            }
            var fraction = x / y;
            _SetResult(fraction);
        }

        protected override void Fzz(Complex x, Complex y)
        {
            if (y == Complex.Zero)
            {
                _SetError("Division by Zero");
                return;
            }
            var z = x / y;
            // A nonzero numerator with a zero quotient means the result underflowed; e.g. (1e-200
            // + 0i) / (1e200 + 0i).
            if (z == Complex.Zero && x != Complex.Zero)
            {
                _SetError("complex underflow");
                return;
            }
            // Finite operands with a non-finite quotient mean overflow; e.g. 1e200 / 1e-200.
            if (x.IsFinite() && y.IsFinite() && !z.IsFinite())
            {
                _SetError("complex overflow");
                return;
            }
            _SetResult(z);
        }

        protected override void Fxx(double x, double y)
        {
            // Only an exact zero divisor is rejected here; this path has no underflow or overflow
            // checks.
            if (y == 0)
            {
                _SetError("Division by Zero");
                return;
            }
            var z = x / y;
            _SetResult(z);
        }

        protected override int GetNSigFigsForResult(SigFigDouble x, SigFigDouble y, double output)
        {
            var x2 = x.SigFigs;
            var y2 = y.SigFigs;
            // E.g. 6.0 (2 figures) divided by 3.000 (4 figures) keeps 2 figures.
            return Math.Min(x2, y2);
        }

        protected override void Flz(ListWrapper list, Wrapper scalar)
        {
            // Checked once up front, so no element is divided before the error is set.
            if (scalar.ToDoubleWrapper(WrapperConversionType.Default).GetPayload() == 0)
            {
                _SetError("Division by Zero");
                return;
            }

            // Each list element is divided by the scalar through this same function.
            var fn = ListScalarStrategies.Each;
            _Result = fn.F(this, list, scalar);
        }

        public override string FunctionName => "divide";

        public override string GetParserName()
        {
            return "Divide";
        }

        public override string GetConjunction()
        {
            return "by";
        }

        public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
        {
            // The numerator is continuous and the divisor has a pole at zero; any index past 1
            // throws.
            switch (inputIndex)
            {
                case 0:
                    return ContinuityType.Continuous;
                case 1:
                    return ContinuityType.MaybeNotContinuous;
                default:
                    throw new BreakingException();
            }
        }

        public override IWrapper PartialDerivativeInternal(
            int argIndex,
            ListWrapper wrappedArgs
        )
        {
            var fn1 = new Divide();
            var fn2 = new Power();
            IWrapper y;
            // For x / y, ∂/∂x is 1 / y¹ and ∂/∂y is −(x / y²); e.g. at x=6, y=3 these are 1/3 and
            // −6/9 = −2/3.
            if (argIndex == 0)
            {
                y = FunctionWrappers.FromFunctionAndArgs(
                    fn2, wrappedArgs[1], Wrappers.One);
                return FunctionWrappers.FromFunctionAndArgs(
                    fn1, Wrappers.BigInteger(1), y);
            }
            y = FunctionWrappers.FromFunctionAndArgs(
                fn2, wrappedArgs[1], Wrappers.BigInteger(2));
            return FunctionWrappers.Negate(
                FunctionWrappers.FromFunctionAndArgs(
                    fn1, wrappedArgs[0], y));
        }

        public string GetOperatorName()
        {
            return "/";
        }
    }
}

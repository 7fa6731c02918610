/*
 * Defines a replaceable equality policy for calculator wrappers that works wherever an
 * IEqualityComparer of IWrapper is expected. Equals hands control back to the wrapper's MathEquals
 * along with this comparer. The wrappers then call the primitive hooks here, for error messages,
 * doubles, complex numbers and fractions, and subclasses define those hooks. The helpers for
 * sig-fig doubles, lists, errors and fractions against Divide calls are built on the hooks, so a
 * subclass changes their behaviour by overriding the primitives.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core
{
    public abstract class WrapperEqualityComparer : IEqualityComparer<IWrapper>
    {
        public virtual Boolean Equals(IWrapper x, IWrapper y)
        {
            return x.MathEquals(y, this);
        }
        public virtual int GetHashCode(IWrapper obj)
        {
            return obj.GetMathHashCode();
        }

        public virtual Boolean BigIntegersAreEqual(BigInteger x, BigInteger y)
        {
            return x.Equals(y);
        }

        public abstract Boolean ErrorMessagesAreEqual([NotNull] String x, [NotNull] String y);
        public abstract Boolean FloatsAreEqual(Single x, Single y);
        public abstract Boolean DoublesAreEqual(Double x, Double y);
        public abstract Boolean ComplexNumbersAreEqual(Complex x, Complex y);

        /// <summary>
        /// The values are compared with the subclass's DoublesAreEqual, and the sig-fig counts must
        /// match exactly, so 1.0 with 2 sig figs against 1.0 with 3 gives false.
        /// </summary>
        public virtual Boolean SigFigDoublesAreEqual(SigFigDouble x, SigFigDouble y)
        {
            var areEqual = false;
            var xv = x.Value;
            var yv = y.Value;
            if (DoublesAreEqual(xv, yv))
                if (x.SigFigs == y.SigFigs)
                    areEqual = true;

            return areEqual;
        }

        // Completely ignore SigFigs because this is math equality.
        public Boolean ListsAreMathEqual([NotNull] List<IWrapper> pay1, [NotNull] List<IWrapper> pay2)
        {
            return pay1.EqualsEnumerable(
                    pay2,
                    (w1, w2) => w1.MathEquals(w2, this));
        }

        /// <summary>
        /// Gives false unless other is also an ErrorWrapper, including when other is null; two
        /// errors then defer to ErrorMessagesAreEqual.
        /// </summary>
        public Boolean ErrorWrapperEquals([NotNull] ErrorWrapper error, [NotNull] IWrapper other)
        {
            var otherError = other as ErrorWrapper;
            var returnValue = false;
            if (error != null && otherError != null)
            {
                returnValue = this.ErrorMessagesAreEqual(error.GetPayload(), otherError.GetPayload());
            }

            return returnValue;
        }

        public abstract Boolean FractionsAreEqual(Fraction<BigIntegerWrapper> x, Fraction<BigIntegerWrapper> y);

        /// <summary>
        /// Matches a fraction against an unevaluated Divide call with exactly two arguments,
        /// comparing the numerator with the first argument and the denominator with the second.
        /// Both comparisons use MathEquals with this comparer. A call to any other function, or a
        /// Divide call with another argument count, gives false.
        /// </summary>
        public Boolean FractionEqualsUnevaluatedFunction([NotNull] FractionWrapper fraction, [NotNull] FunctionWrapper function)
        {
            if (function.GetPayloadFunction() is Divide && function.GetPayloadArguments().Count == 2)
            {
                var num = fraction.GetNumerator();
                var denom = fraction.GetDenominator();
                var funNum = function.GetPayloadArguments()[0];
                var funDenom = function.GetPayloadArguments()[1];
                if (num.MathEquals(funNum, this))
                    if (denom.MathEquals(funDenom, this))
                        return true;
            }

            return false;
        }
    }
}

/*
 * Factory methods and properties for wrapper values: doubles, big integers, fractions, complex
 * numbers, strings, errors, variables, lists and function-call nodes. Overloads that take
 * recycleMe reuse it when it is already the target wrapper type, clearing its attributes and
 * replacing its payload, and otherwise create a new object. NaN, FractionNaN, Zero, One, E, X and
 * Y build a new instance on every access, while Null is one instance created once and shared.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.Numbers;
using MathNet.Numerics.LinearAlgebra;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    static class Wrappers
    {

        public static IWrapper NaN => Wrappers.Double(double.NaN);

        /// <summary>
        /// A fraction with zero numerator and zero denominator stands for NaN.
        /// </summary>
        public static FractionWrapper FractionNaN
        {
            get
            {
                BigInteger zero = System.Numerics.BigInteger.Zero;
                return new FractionWrapper(zero, zero);
            }
        }

        public static FractionWrapper BigFraction(Fraction<BigIntegerWrapper> f, IWrapper recycleMe = null)
        {
            FractionWrapper rVal = recycleMe as FractionWrapper;
            if (rVal == null)
            {
                rVal = new FractionWrapper(f);
            }
            else
            {
                rVal.SetPayload(f);
                rVal.ClearAttributes();
            }
            return rVal;

        }


        public static FractionWrapper BigFraction(BigIntegerWrapper numerator, BigIntegerWrapper denominator, IWrapper recycleMe = null)
        {
            FractionWrapper rVal = recycleMe as FractionWrapper;
            if (rVal == null)
            {
                rVal = new FractionWrapper(numerator, denominator);
            }
            else
            {
                // Instead of setting a new payload, the existing payload's numerator and
                // denominator are overwritten.
                Fraction<BigIntegerWrapper> f = rVal.GetPayload();
                f.Numerator = numerator;
                f.Denominator = denominator;
                rVal.ClearAttributes();
            }
            return rVal;
        }

        public static FractionWrapper BigFraction(BigInteger numerator, BigInteger denominator, IWrapper recycleMe = null)
        {
            BigIntegerWrapper num = BigInteger(numerator);
            BigIntegerWrapper denom = BigInteger(denominator);
            return BigFraction(num, denom, recycleMe);
        }


        /// <summary>
        /// Returns null, not an error wrapper, when the text does not parse. NumberStyles.Any
        /// accepts signs, thousands separators and similar, in the invariant culture of the
        /// expression language.
        /// </summary>
        public static BigIntegerWrapper BigInteger(string text)
        {
            BigIntegerWrapper rVal = null;
            if (System.Numerics.BigInteger.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out BigInteger temp))
            {
                rVal = new BigIntegerWrapper(temp);
            }
            return rVal;
        }

        public static BigIntegerWrapper BigInteger(BigInteger n)
        {
            return new BigIntegerWrapper(n);
        }


        public static BigIntegerWrapper BigPower(BigInteger theBase, long exponent)
        {
            return BigInteger(BigIntegerAdditions.PowerNonNegativeExponent(theBase, exponent));
        }


        public static BigIntegerWrapper BigPower(BigIntegerWrapper theBase, long exponent)
        {
            return BigPower(theBase.GetPayload(), exponent);
        }

        /// <summary>
        /// Exponents above long.MaxValue have a result only for bases 0, 1 and -1. For example, -1
        /// raised to 2^64 is even and gives 1. Any other base throws.
        /// </summary>
        public static BigIntegerWrapper BigPower(BigIntegerWrapper theBase, BigInteger exponent)
        {
            if (exponent > long.MaxValue)
            {
                if (theBase.IsZero())
                {
                    return BigInteger(0);
                }
                else if (theBase.IsOne())
                {
                    return BigInteger(1);
                }
                else if (theBase.IsNegativeOne())
                {
                    if (exponent % 2 == 0)
                    {
                        return BigInteger(1);
                    }
                    else
                    {
                        return BigInteger(-1);
                    }
                }
                throw new System.Exception("BigPower too big");
            }
            // An exponent below long.MinValue makes this explicit conversion throw an
            // OverflowException.
            long longExponent = (long)exponent;
            return BigPower(theBase, longExponent);

        }


        public static IWrapper Zero => Double(0.0);

        public static IWrapper One => Double(1);

        public static DoubleWrapper Double(double value)
        {
            return new DoubleWrapper(value);
        }

        /// <summary>
        /// The display string is stored as an attribute, so it is shown in place of the formatted
        /// number.
        /// </summary>
        public static DoubleWrapper Double(double value, string displayString)
        {
            return new DoubleWrapper(value) { AttributeDisplayString = displayString };
        }

        public static IWrapper SigFigDouble(Common.Maths.SigFigDouble value)
        {
            return new SigFigDoubleWrapper(value);
        }


        public static IWrapper SigFigDouble(double value, int sigFigs)
        {
            return new SigFigDoubleWrapper(value, sigFigs);
        }

        public static IWrapper Complex(System.Numerics.Complex value)
        {
            return new ComplexWrapper(value);
        }

        /// <summary>
        /// Reuses recycleMe when it is a ComplexWrapper, clearing its attributes before storing the
        /// new value.
        /// </summary>
        public static IWrapper Complex(System.Numerics.Complex value, IWrapper recycleMe)
        {
            ComplexWrapper rVal = recycleMe as ComplexWrapper;
            if (rVal == null)
            {
                rVal = new ComplexWrapper(value);
            }
            else
            {
                rVal.ClearAttributes();
                rVal.SetPayload(value);
            }
            return rVal;
        }


        public static IWrapper String(string value, IWrapper recycleMe)
        {
            StringWrapper rVal = recycleMe as StringWrapper;
            if (rVal == null)
            {
                rVal = new StringWrapper(value);
            }
            else
            {
                rVal.ClearAttributes();
                rVal.SetPayload(value);
            }
            return rVal;
        }

        public static IWrapper Complex(double real, double imaginary)
        {
            return new ComplexWrapper(real, imaginary);
        }

        public static IWrapper Error(string message)
        {
            return new ErrorWrapper(message);
        }
        public static IWrapper String(string s)
        {
            return new StringWrapper(s);
        }

        public static ListWrapper List(IEnumerable<IWrapper> entries)
        {
            return new ListWrapper(entries);
        }

        /// <summary>
        /// Builds an unevaluated multiplication node over the entries, which stays held until it is
        /// evaluated.
        /// </summary>
        public static FunctionWrapper HeldProduct(ListWrapper entries)
        {
            return new FunctionWrapper(FunctionLookups.Multiplication(), entries);
        }

        public static FunctionWrapper HeldProductFromEnum(IEnumerable<IWrapper> entries)
        {
            return HeldProduct(new ListWrapper(entries));
        }


        /// <summary>
        /// Extension on matrix sequences: the matrices are placed in a ListWrapper that becomes the
        /// product's arguments.
        /// </summary>
        public static FunctionWrapper HeldProduct(this IEnumerable<Matrix<System.Numerics.Complex>> matrices)
        {
            return HeldProduct(new ListWrapper(matrices));
        }

        public static FunctionWrapper Function(IWrapperFunction function, ListWrapper entries)
        {
            return new FunctionWrapper(new UnevaluatedFunction(function, entries));
        }

        public static FunctionWrapper Function(WrapperFunction function, List<IWrapper> entries)
        {
            return Function(function, List(entries));
        }



        public static BigIntegerWrapper BigInteger(BigInteger payload, IWrapper recycleMe)
        {
            BigIntegerWrapper rVal = recycleMe as BigIntegerWrapper;
            if (rVal == null)
            {
                rVal = BigInteger(payload);
            }
            else
            {
                rVal.ClearAttributes();
                rVal.SetPayload(payload);
            }
            return rVal;
        }

        /// <summary>
        /// A double holding e that displays as "e", built fresh on every access.
        /// </summary>
        public static IWrapper E
        {
            get
            {
                DoubleWrapper rVal = Double(System.Math.E);
                rVal.AttributeDisplayString = "e";
                return rVal;
            }
        }


        public static VariableWrapper X => Wrappers.Variable("x");
        public static VariableWrapper Y => Wrappers.Variable("y");

        public static VariableWrapper Variable(string name)
        {
            return new VariableWrapper(new Variable(name));
        }

        /// <summary>
        /// Unlike FromWrapperTokenExpression, this evaluates the decoded expression against the
        /// supplied window model.
        /// </summary>
        public static IWrapper FromEncoding(string encoding, IGetWindowModel getStore)
        {
            TokenExpression te = TokenExpression.Decode(encoding);
            return te.Evaluate(getStore);
        }





        /// <summary>
        /// A single instance created once and shared by every caller.
        /// </summary>
        public static IWrapper Null { get; } = new NullWrapper();



    }
}

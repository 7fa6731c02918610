/*
 * Wraps an arbitrary-precision integer as an expression-tree leaf and gives it the integer-ring
 * operations (add, multiply, negate, truncating divide, mod, compare) that generic fraction code
 * can use through IIntegerLikeRing. The value leaves as a double for evaluation backup and
 * conversion, as a Fraction over 1, or as a token expression holding a fresh copy. The
 * pair-visitor overloads form double dispatch: AcceptReversed asks the other leaf to accept with
 * this as argument, so that leaf calls Visit with its own type first, while each typed Accept here
 * calls Visit with this BigIntegerWrapper first.
 */
using Antlr4.Runtime.Misc;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Maths.Numbers;
using MathNet.Numerics.Optimization;
using System;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
	public class BigIntegerWrapper :Wrapper<BigInteger>,IIntegerLikeRing<BigIntegerWrapper>, IEquatable<BigIntegerWrapper>
	{
        
        #region more sophisticated calculator aspects
        /// <summary>
        /// The evaluation backup is a plain double, so integers above 2^53 in magnitude are no
        /// longer exact in it.
        /// </summary>
        public override IWrapper GetEvaluationBackupWithoutAttributes()
        {
            return Wrappers.Double(GetPayload().ToDouble());
        }
        public override DoubleWrapper ToDoubleWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return Wrappers.Double(GetPayload().ToDouble());
        }
        #endregion
        
        public BigIntegerWrapper(BigInteger payload) : base(payload) { }
        public BigIntegerWrapper(BigIntegerWrapper other) : base(other) { }
        /// <summary>
        /// Lets an integer take part in fraction arithmetic as value/1; for example 7 becomes the
        /// fraction 7/1.
        /// </summary>
        public override Fraction<BigIntegerWrapper> FractionPayload { get => new Fraction<BigIntegerWrapper>(this, Wrappers.BigInteger(1)); }

        public override IWrapper CloneIWrapper()
        {
            return new BigIntegerWrapper(this);
        }
        /// <summary>
        /// The explicit BigInteger-to-double cast gives positive or negative infinity when the
        /// value is outside double range, rather than throwing.
        /// </summary>
        public override double? DoubleQPayload => (double)GetPayload();
        public override string GetDisplayStringWithoutAttributes(DecimalDisplayOptions options)
        {
            return GetPayload().DisplayString(options);
        }

        public override void Accept(IWrapperVisitor visitor)
        {
            visitor.Visit(this);
        }
        public override T Accept<T>(ITypedWrapperVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }


        #region pair visitor pattern

        /// <summary>
        /// Swaps the roles: the other leaf's overload for BigIntegerWrapper runs and passes its own
        /// concrete type to the visitor first.
        /// </summary>
        public override void AcceptReversed(ILeafPairVisitor visitor, IWrapper otherLeaf)
        {
            otherLeaf.Accept(visitor, this);
        }

        public override void Accept(ILeafPairVisitor visitor, VariableWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, BigIntegerWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, BoolWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, ComplexWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }



        public override void Accept(ILeafPairVisitor visitor, DoubleWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, ErrorWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }
        public override void Accept(ILeafPairVisitor visitor, FractionWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }
        public override void Accept(ILeafPairVisitor visitor, FunctionWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, ListWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }
        public override void Accept(ILeafPairVisitor visitor, NullWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }


        public override void Accept(ILeafPairVisitor visitor, SigFigDoubleWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, StringWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, UnivariateDistributionWrapper otherLeaf)
        {
            visitor.Visit(this, otherLeaf);
        }

        #endregion
        public override WrapperType GetWrapperType(bool math = true)
        {
            return WrapperTypes.BigInteger;
        }

        public override string DisplayStringWithoutAttributes => this.PayloadToString();

        public override TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
        {
            // A copy goes into the token expression, so the expression never shares this instance
            // with the tree it came from.
            return TokenExpressions.Singleton(new BigIntegerWrapper(this));
        }
        public override bool MathEquals(IWrapper other, WrapperEqualityComparer comparer = null)
        {
            comparer = comparer ?? WrapperEqualityComparers.Math;
            // other.BigIntegerPayload is nullable; lifted == yields false when it is null, so any
            // leaf without an integer payload is unequal.
            var result = this.GetPayload() == other.BigIntegerPayload;
            return result;
        }
        public BigIntegerWrapper Times(BigIntegerWrapper other)
        {
            return new BigIntegerWrapper(this.GetPayload() * other.GetPayload());
        }
        /// <summary>
        /// Returns the sign of BigInteger.CompareTo: negative when this is smaller, zero when
        /// equal, positive when larger.
        /// </summary>
        public int Compare(BigIntegerWrapper other)
        {
            return this.GetPayload().CompareTo(other.GetPayload());
        }



        public BigIntegerWrapper Plus(BigIntegerWrapper other)
        {
            return Wrappers.BigInteger(this.GetPayload() + other.GetPayload());
        }

        public BigIntegerWrapper GetNegation()
        {
            return Wrappers.BigInteger(-this.GetPayload());
        }

        public BigIntegerWrapper GetZero()
        {
            return Wrappers.BigInteger(0);
        }

        public BigIntegerWrapper GetOne()
        {
            return Wrappers.BigInteger(1);
        }

        /// <summary>
        /// BigInteger division truncates toward zero, so -7 / 2 gives -3; a zero divisor throws
        /// DivideByZeroException.
        /// </summary>
        public BigIntegerWrapper DivideRoundTowardsZero(BigIntegerWrapper other)
        {
            return new BigIntegerWrapper(this.GetPayload() / other.GetPayload());
        }

        /// <summary>
        /// BigInteger % takes the sign of the dividend. With negativeReturnOk false a negative
        /// remainder is shifted up by the divisor's AbsoluteValue: -7 mod 3 gives -1 from %, then
        /// -1 + 3 = 2.
        /// </summary>
        public BigIntegerWrapper Mod(BigIntegerWrapper other,bool negativeReturnOk)
        {
            var result = new BigIntegerWrapper(this.GetPayload() % other.GetPayload());
            if (!negativeReturnOk && result.IsNegative())
            {
                result = result.Plus(other.AbsoluteValue());
            }
            return result;
        }

        /// <summary>
        /// Exposes the exact integer so other wrappers' MathEquals can compare against it through
        /// the IWrapper interface.
        /// </summary>
        public override BigInteger? BigIntegerPayload => this.GetPayload();

        public bool Equals(BigIntegerWrapper other)
        {
            // Equality is decided entirely by the base Wrapper comparison.
            return base.Equals(other);
        }
    }
}

/*
 * Wraps an exact fraction of big integers as an expression-tree leaf. It reports an integer value
 * only when the fraction divides evenly, and it falls back to a double for evaluation backups.
 * ToSimple reduces the fraction and returns the numerator alone when the denominator becomes one.
 * When the leaf is turned into tokens it becomes "numerator / denominator", put in parentheses
 * only when the surrounding operator needs it. Equality goes through a WrapperEqualityComparer,
 * and leaf pairs use double dispatch so a pair visitor sees both concrete types.
 */
using System.Collections.Generic;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public class FractionWrapper : Wrapper<Fraction<BigIntegerWrapper>>
    {
        public FractionWrapper(Fraction<BigIntegerWrapper> payload) : base(payload)
        {
        }

        /// <summary>
        /// Gives an integer only when the payload's remainder is zero, and then uses the whole part
        /// rounded towards zero. Any fraction that leaves a remainder yields null, so callers must
        /// treat null as "not an integer" rather than as an error.
        /// </summary>
        public override BigInteger? BigIntegerPayload
        {
            get
            {
                BigInteger? ret = null;
                Fraction<BigIntegerWrapper> payload = GetPayload();
                if (payload.GetRemainder().GetPayload() == 0)
                {
                    ret = payload.GetWholeRoundTowardsZero().GetPayload();
                }

                return ret;
            }
        }

        /// <summary>
        /// A null payload gives a zero wrapper rather than null, so display code can format it
        /// without a null check.
        /// </summary>
        public BigIntegerWrapper GetNumerator()
        {
            return GetPayload()?.Numerator ?? Wrappers.BigInteger(0);
        }

        public BigIntegerWrapper GetDenominator()
        {
            return GetPayload()?.Denominator ?? Wrappers.BigInteger(0);
        }

        /// <summary>
        /// A null payload reports NaN instead of null, so callers see "no numeric value" rather
        /// than "not a double-valued leaf".
        /// </summary>
        public override double? DoubleQPayload
        {
            get
            {
                var me = GetPayload();
                if (me is null)
                    return double.NaN;
                return me.ToDouble();
            }
        }

        /// <summary>
        /// An unchanged numerator reference is taken to mean nothing was reduced, so the same
        /// instance comes back and no new wrapper is allocated.
        /// </summary>
        public FractionWrapper SimplifyFraction()
        {
            var orig = GetPayload();
            var simplified = orig.Simplify();
            if (ReferenceEquals(orig.Numerator, simplified.Numerator))
                return this;
            return new FractionWrapper(simplified);
        }

        /// <summary>
        /// Three outcomes: a denominator of one collapses to the numerator wrapper, a numerator
        /// equal in value to the original keeps this instance, and anything else becomes a new
        /// FractionWrapper around the reduced fraction.
        /// </summary>
        public override IWrapper ToSimple(bool mustPreserveAttributes)
        {
            IWrapper ret;
            var me = GetPayload().Simplify();
            if (me.Denominator.IsOne())
                ret = me.Numerator;
            else if (me.Numerator.MathEquals(GetPayload().Numerator))
                ret = this;
            else
                ret = new FractionWrapper(me);
            // The cast means only results that are AttributeCollectionOwner receive the copied
            // attributes; other result types pass through without them.
            if (mustPreserveAttributes)
            {
                (ret as AttributeCollectionOwner)?.DeepCopyAttributesFrom(GetAttribRef(false));
            }

            return ret;
        }

        public FractionWrapper(BigIntegerWrapper numerator, BigIntegerWrapper denominator) : this(new Fraction<BigIntegerWrapper>(numerator, denominator))
        {
        }

        public FractionWrapper(BigInteger numerator, BigInteger denominator) : this(new BigIntegerWrapper(numerator), new BigIntegerWrapper(denominator))
        {
        }

        /// <summary>
        /// Builds the three tokens numerator, divide and denominator from new BigIntegerWrapper
        /// instances rather than from the payload's own objects.
        /// </summary>
        public override TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
        {
            Fraction<BigIntegerWrapper> frac = GetPayload();
            BigIntegerWrapper n = frac.Numerator;
            BigIntegerWrapper d = frac.Denominator;
            ITreeToken payload = new BigIntegerWrapper(n);
            ITreeToken middle = CalculatorTokens.CreateDivideToken();
            ITreeToken last = new BigIntegerWrapper(d);
            var tokenList = new List<ITreeToken> { payload, middle, last };
            // Parentheses are added only when the caller's precedence compares greater than
            // TimesDivide, so a stronger surrounding operator still applies to the whole fraction
            // and not only to its last token.
            if (wrapIfOperatorPrecedenceIsLessThanMe > OperatorPrecedence.TimesDivide)
            {
                TokenLists.WrapInParens(tokenList);
            }
            return new TokenExpression(tokenList);
        }

        public override FractionWrapper ToFractionWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return this;
        }

        public override DoubleWrapper ToDoubleWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return Wrappers.Double(GetPayload().ToDouble());
        }

        public override string DisplayStringWithoutAttributes
        {
            get
            {
                return GetPayload().GetDisplayString();
            }
        }

        /// <summary>
        /// Formats the numerator and the denominator separately with the given options and joins
        /// them with a bare slash. No parentheses are added.
        /// </summary>
        public override string GetDisplayStringWithoutAttributes(DecimalDisplayOptions options)
        {
            string numStr = GetNumerator().GetDisplayStringWithoutAttributes(options);
            string denStr = GetDenominator().GetDisplayStringWithoutAttributes(options);
            return string.Format("{0}/{1}", numStr, denStr);
        }


        public override Fraction<BigIntegerWrapper> FractionPayload
        {
            get
            {
                return GetPayload();
            }
        }

        public override WrapperType GetWrapperType(bool math = true)
        {
            return WrapperTypes.Fraction;
        }

        public override Fraction<BigIntegerWrapper> ClonePayload(Fraction<BigIntegerWrapper> cloneMe)
        {
            return new Fraction<BigIntegerWrapper>(cloneMe);
        }

        public FractionWrapper(FractionWrapper cloneMe) : base(cloneMe)
        {
        }

        /// <summary>
        /// The fallback used for evaluation is the double approximation, so it loses exactness.
        /// </summary>
        public override IWrapper GetEvaluationBackupWithoutAttributes()
        {
            return ToDoubleWrapper();
        }

        public override IWrapper CloneIWrapper()
        {
            return new FractionWrapper(this);
        }

        public override void Accept(IWrapperVisitor visitor)
        { visitor.Visit(this); }
        public override T Accept<T>(ITypedWrapperVisitor<T> visitor)
        { return visitor.Visit(this); }

        /// <summary>
        /// Double dispatch: the other leaf's overload for FractionWrapper runs, so the visitor gets
        /// (other, this) with both concrete types known.
        /// </summary>
        public override void AcceptReversed(ILeafPairVisitor visitor, IWrapper otherLeaf) { otherLeaf.Accept(visitor, this); }

        public override void Accept(ILeafPairVisitor visitor, VariableWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, BigIntegerWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, BoolWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, ComplexWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, DoubleWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, ErrorWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, FractionWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, FunctionWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, ListWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, NullWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, SigFigDoubleWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, StringWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }
        public override void Accept(ILeafPairVisitor visitor, UnivariateDistributionWrapper otherLeaf) { visitor.Visit(this, otherLeaf); }

        /// <summary>
        /// A comparer left as null becomes the Math comparer. Function leaves use a separate
        /// unevaluated-function check. Any other leaf is equal only if it exposes a fraction
        /// payload that the comparer accepts, and a null FractionPayload gives false.
        /// </summary>
        public override bool MathEquals(IWrapper other, WrapperEqualityComparer comparer = null)
        {
            comparer = comparer ?? WrapperEqualityComparers.Math;
            if (other is FunctionWrapper)
            {
                return comparer.FractionEqualsUnevaluatedFunction(this, other as FunctionWrapper);
            }

            Fraction<BigIntegerWrapper> otherFrac = other.FractionPayload;
            bool ret = false;
            if (null != otherFrac)
            {
                Fraction<BigIntegerWrapper> thisFrac = GetPayload();
                ret = comparer.FractionsAreEqual(thisFrac, otherFrac);
            }

            return ret;
        }

        /// <summary>
        /// Converts the BigInteger to a wrapper and defers to the wrapper overload, which compares
        /// the fraction payload directly.
        /// </summary>
        public static bool operator <(FractionWrapper f, BigInteger comp)
        {
            return f < Wrappers.BigInteger(comp);
        }

        public static bool operator >(FractionWrapper f, BigInteger comp)
        {
            return f > Wrappers.BigInteger(comp);
        }

        public static bool operator <(FractionWrapper f, BigIntegerWrapper comp)
        {
            return f.GetPayload() < comp;
        }

        public static bool operator >(FractionWrapper f, BigIntegerWrapper comp)
        {
            return f.GetPayload() > comp;
        }
    }

    internal static class FractionWrapperAdditions
    {
        /// <summary>
        /// Asks for int.MaxValue decimal places so the numerator and denominator are shown without
        /// rounding.
        /// </summary>
        public static string GetFractionString(this FractionWrapper wrapper)
        {
            return wrapper.GetDisplayStringWithoutAttributes(DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(int.MaxValue));
        }
    }
}

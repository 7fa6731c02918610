/*
 * Abstract leaf base for calculator values in an expression tree. Its conversions and payload
 * accessors default to reporting absence (null, NaN or FuzzyBool.Null), so a subclass overrides
 * only what it can supply. The numeric accessors derive from DoubleQPayload unless overridden:
 * DoublePayload, ComplexQPayload, SigFigDoublePayload, IntPayload and BigIntegerPayload.
 * Operations on pairs of values dispatch through AcceptReversed and one typed Accept overload per
 * concrete wrapper type. Local encoding always simplifies first through ToSimple.
 */
using Zenmerio.Common.Maths.Numbers;
using System;
using System.Numerics;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths;
using MathNet.Numerics.Distributions;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    /// <summary>
    /// A wrapper class which encapsulates a type, used by the calculator for all of its types. Instances may be subclassed for dealing with specific types in calculator.
    /// </summary>
    public abstract class Wrapper : TreeTokenLeaf, IWrapper
    {
        public virtual OperatorPrecedence GetOperatorPrecedence()
        {
            return OperatorPrecedence.Unitary;
        }

        /// <summary>
        /// The string form of the wrapper, excluding such preppendix attributes as a label.
        /// Used by TreeTokenLeaf.DisplayString and any derivatives that override TreeTokenLeaf.DisplayStringWithoutAttributes.
        /// This should be overridden by subclasses to give a string directly derived from the payload.
        /// </summary>
        public virtual string GetDisplayStringWithoutAttributes(DecimalDisplayOptions options)
        {
            return DisplayStringWithoutAttributes;
        }

        public abstract TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe);

        /// <summary>
        /// Goes through DoublePayload, so both a missing double and a real NaN become
        /// ComplexWrapper.NaN. Otherwise the real value is widened to a complex number with zero
        /// imaginary part. conversionType is not consulted here.
        /// </summary>
        public virtual ComplexWrapper ToComplexWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            var d = DoublePayload;
            if (double.IsNaN(d))
            {
                return ComplexWrapper.NaN;
            }
            return new ComplexWrapper((Complex)d);
        }

        /// <summary>
        /// The base gives a NaN DoubleWrapper rather than null, unlike the other To* conversions
        /// declared here.
        /// </summary>
        public virtual DoubleWrapper ToDoubleWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return NaN;
        }

        public virtual SigFigDoubleWrapper DoToSigFigDoubleWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return null;
        }

        public SigFigDoubleWrapper ToSigFigDoubleWrapper()
        {
            var result = DoToSigFigDoubleWrapper();
            if (result == null)
            {
                result = ToDoubleWrapper()?.ToSigFigDoubleWrapper();
            }
            return result;
        }

        public virtual FractionWrapper ToFractionWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return null;
        }

        public virtual ErrorWrapper ToErrorWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return null;
        }

        public abstract WrapperType GetWrapperType(bool math = true);

        public virtual StringWrapper ToStringWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return null;
        }

        public virtual FunctionWrapper ToFunctionWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return null;
        }

        public virtual UnivariateDistributionWrapper ToUnivariateDistributionWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return null;
        }

        /// <summary>
        /// The list and matrix conversions below all return null in the base, which is how non-list
        /// wrappers report that they aren't lists.
        /// </summary>
        public virtual List<double> ToDoubleList(bool nullOnEntryFailure)
        {
            return null;
        }

        public virtual List<Complex> ToComplexList(bool nullOnEntryFailure)
        {
            return null;
        }

        public virtual List<List<double>> ToDoubleMatrix(bool nullOnEntryFailure)
        {
            return null;
        }

        public virtual ListWrapper ToListWrapper()
        {
            return null;
        }

        /// <summary>
        /// Defaults to Fractions.NaN rather than null, so callers always get a fraction value.
        /// </summary>
        public virtual Fraction<BigIntegerWrapper> FractionPayload
        {
            get
            {
                return Fractions.NaN;
            }
        }

        public virtual List<List<Complex>> ToComplexMatrix(bool nullOnEntryFailure)
        {
            return null;
        }

        public abstract string PayloadToString();

        public virtual IUnivariateDistribution UnivariateDistributionPayload
        {
            get
            {
                return null;
            }
        }

        public virtual ListWrapper GetContentListWrapper()
        {
            return null;
        }

        /// <summary>
        /// Depends only on ToListWrapper, so any subclass that overrides it to return non-null
        /// counts as a list.
        /// </summary>
        public bool IsListWrapper()
        {
            return ToListWrapper() != null;
        }

        public abstract IWrapper CloneIWrapper();

        /// <summary>
        /// The parameter must have the same subclass as this. Returns true if the object is of the correct type.
        /// </summary>
        public abstract bool BecomeClone(IWrapper other);

        public abstract void Accept(IWrapperVisitor visitor);

        public abstract T Accept<T>(ITypedWrapperVisitor<T> visitor);

        /// <summary>
        /// By default a tree-token visitor sees a wrapper only through VisitWrapper. Type-specific
        /// dispatch uses the IWrapperVisitor overloads instead.
        /// </summary>
        public override void Accept(ITreeTokenVisitor visitor)
        {
            visitor.VisitWrapper(this);
        }

        public virtual bool ShouldRoundTrip()
        {
            return true;
        }

        /// <summary>
        /// Built on each access through Wrappers.Double rather than stored in a field.
        /// </summary>
        public static DoubleWrapper NaN
        {
            get
            {
                return Wrappers.Double(Double.NaN);
            }
        }

        public virtual IWrapper GetEvaluationBackupWithoutAttributes()
        {
            return null;
        }
        
        /// <summary>
        /// AcceptReversed and the 13 typed overloads below let a pair visitor reach code specific
        /// to the other operand's concrete type. A new concrete wrapper type needs its own overload
        /// here before pair visitors can dispatch on it.
        /// </summary>
        public abstract void AcceptReversed(ILeafPairVisitor visitor, IWrapper otherLeaf);

        public abstract void Accept(ILeafPairVisitor visitor, BigIntegerWrapper otherLeaf);
        public abstract void Accept(ILeafPairVisitor visitor, BoolWrapper otherLeaf);
        public abstract void Accept(ILeafPairVisitor visitor, ComplexWrapper otherLeaf);
        public abstract void Accept(ILeafPairVisitor visitor, DoubleWrapper otherLeaf);
        public abstract void Accept(ILeafPairVisitor visitor, ErrorWrapper otherLeaf);
        public abstract void Accept(ILeafPairVisitor visitor, FractionWrapper otherLeaf);
        public abstract void Accept(ILeafPairVisitor visitor, FunctionWrapper otherLeaf);
        public abstract void Accept(ILeafPairVisitor visitor, ListWrapper otherLeaf);
        public abstract void Accept(ILeafPairVisitor visitor, NullWrapper otherLeaf);
        public abstract void Accept(ILeafPairVisitor visitor, SigFigDoubleWrapper otherLeaf);
        public abstract void Accept(ILeafPairVisitor visitor, StringWrapper otherLeaf);
        public abstract void Accept(ILeafPairVisitor visitor, UnivariateDistributionWrapper otherLeaf);
        public abstract void Accept(ILeafPairVisitor visitor, VariableWrapper otherLeaf);

        /// <summary>
        /// Mathematical equivalency
        /// </summary>
        public abstract bool MathEquals(IWrapper other, WrapperEqualityComparer comparer = null);

        /// <summary>
        /// Mathematical equivalency hash code
        /// </summary>
        public abstract int GetMathHashCode();
        
        #region Constructors and factory methods
        
        protected Wrapper() {}

        protected Wrapper(Wrapper cloneMe) : base(cloneMe) {}

        /// <summary>
        /// NaN replaces a null DoubleQPayload, so this cannot tell a missing value from a stored
        /// NaN. Read DoubleQPayload when the difference matters.
        /// </summary>
        public double DoublePayload
        {
            get
            {
                return DoubleQPayload ?? double.NaN;
            }
        }

        /// <summary>
        /// Root of the numeric chain, where null means no real value. Overriding only this gives
        /// DoublePayload, ComplexQPayload, SigFigDoublePayload, IntPayload and BigIntegerPayload
        /// working defaults.
        /// </summary>
        public virtual double? DoubleQPayload
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Null when there is no double, otherwise a SigFigDouble built from the raw value.
        /// </summary>
        public virtual SigFigDouble SigFigDoublePayload
        {
            get
            {
                var v = DoubleQPayload;
                SigFigDouble result = null;
                if (v.HasValue)
                {
                    result = new SigFigDouble(v.Value);
                }
                return result;
            }
        }


        /// <summary>
        /// Widens a real to a complex number with zero imaginary part. A null double stays null.
        /// </summary>
        public virtual Complex? ComplexQPayload
        {
            get
            {
                var d = DoubleQPayload;
                if (!d.HasValue)
                {
                    return null;
                }
                return (Complex)d;
            }
        }

        /// <summary>
        /// ComplexAdditions.NaN replaces a missing complex value, so this never returns null.
        /// </summary>
        public Complex ComplexPayload
        {
            get
            {
                var v = ComplexQPayload;
                if (!v.HasValue)
                {
                    return ComplexAdditions.NaN;
                }
                return v.Value;
            }
        }

        public virtual string ErrorPayload
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// StringPayload takes precedence. ErrorPayload is used only when StringPayload is null.
        /// </summary>
        public string AnyStringPayload
        {
            get
            {
                return StringPayload ?? ErrorPayload;
            }
        }

        public virtual FuzzyBool BoolPayload
        {
            get
            {
                return FuzzyBool.Null;
            }
        }

        /// <summary>
        /// Reads ComplexPayload, so a wrapper with no numeric payload passes complex NaN to
        /// ToInteger.
        /// </summary>
        public int? IntPayload
        {
            get
            {
                return ComplexPayload.ToInteger();
            }
        }

        /// <summary>
        /// Tries IntPayload first. If that is null, a finite DoublePayload goes through the
        /// BigInteger(double) constructor, which truncates toward zero (2.7 becomes 2). The
        /// IsFinite check is needed because that constructor throws OverflowException for NaN and
        /// infinities, and in that case the result stays null.
        /// </summary>
        public virtual BigInteger? BigIntegerPayload
        {
            get
            {
                BigInteger? result = null;
                var i = IntPayload;
                if (i.HasValue)
                {
                    result = new BigInteger(i.Value);
                }
                else
                {
                    var d = DoublePayload;
                    if (DoubleAdditions.IsFinite(d))
                    {
                        result = new BigInteger(d);
                    }
                }
                return result;
            }
        }

        public virtual IWrapper ToSimple(bool mustPreserveAttributes)
        {
            return this;
        }

        public static Wrapper From(double value, Wrapper recycleMe = null)
        {
            return DoubleWrapper.CreateOrUpdate(value, recycleMe);
        }

        public static Wrapper From(Complex value, Wrapper recycleMe = null)
        {
            return ComplexWrapper.CreateOrUpdate(value, recycleMe);
        }

        /// <summary>
        /// If recycleMe is an ErrorWrapper, its payload is overwritten in place and that same
        /// instance is returned, so anyone else holding it sees the new message. Null or any other
        /// type gets a new ErrorWrapper.
        /// </summary>
        public static Wrapper FromError(string errorMessage, Wrapper recycleMe = null)
        {
            var result = recycleMe as ErrorWrapper;
            if (result == null)
            {
                result = new ErrorWrapper(errorMessage);
            }
            else
            {
                result.SetPayload(errorMessage);
            }
            return result;
        }

        public static Wrapper From(bool value, Wrapper recycleMe = null)
        {
            var recycleM = recycleMe as BoolWrapper;
            return BoolWrapper.CreateOrUpdate(value, recycleM);
        }

        #endregion

        /// <summary>
        /// Wrapper&lt;TPayload&gt; overrides this with SYMBOL, so its subclasses report SYMBOL
        /// unless they override it again.
        /// </summary>
        public override TreeTokenType TokenType
        {
            get { return TreeTokenType.NUMBER; }
        }

        /// <summary>
        /// Cloning as a tree token delegates to CloneIWrapper, so subclasses implement copying in
        /// one place.
        /// </summary>
        public override ITreeToken Clone()
        {
            return CloneIWrapper();
        }

        /// <summary>
        /// Override point for encoding. It is called on the result of ToSimple, which may be a
        /// different wrapper from the one being encoded.
        /// </summary>
        public virtual string GetLocalEncodingAfterSimplificationWithoutAttributes(EncodingAttributeHandling handling)
        {
            return base.GetLocalEncodingWithoutAttributes(handling);
        }

        /// <summary>
        /// Sealed so that every wrapper's encoding first simplifies with attributes preserved and
        /// then asks the simplified wrapper. The base fallback returns TreeTokenLeaf's encoding.
        /// </summary>
        public sealed override string GetLocalEncodingWithoutAttributes(EncodingAttributeHandling handling)
        {
            var simple = ToSimple(true);
            return simple.GetLocalEncodingAfterSimplificationWithoutAttributes(handling);
        }
    }
}

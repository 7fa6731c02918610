/*
 * Core contract for evaluated leaf values, from numbers, fractions and booleans to lists, strings,
 * errors and distributions. It converts between wrapper kinds and flattens values into plain lists
 * and matrices of doubles or complex numbers. It exposes raw payloads through typed properties and
 * dispatches to the plain and typed wrapper visitors, as well as to the pair visitor inherited
 * through IPairVisitorAccepter. Mathematical equality has its own MathEquals and GetMathHashCode
 * members, separate from object equality.
 */
using Zenmerio.Calculator.Core.Functions;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using MathNet.Numerics.Distributions;
using System.Numerics;
using Zenmerio.Common.Maths.Numbers;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public interface IWrapper : ITreeTokenLeaf, IPairVisitorAccepter, IGetOperatorPrecedence
    {
        /// <summary>
        /// Each conversion to another wrapper kind takes a WrapperConversionType that defaults to
        /// Default; Strict and TryHard are the other choices.
        /// </summary>
        ComplexWrapper ToComplexWrapper(WrapperConversionType conversionType = WrapperConversionType.Default);
        DoubleWrapper ToDoubleWrapper(WrapperConversionType conversionType = WrapperConversionType.Default);
        SigFigDoubleWrapper DoToSigFigDoubleWrapper(WrapperConversionType conversionType = WrapperConversionType.Default);
        UnivariateDistributionWrapper ToUnivariateDistributionWrapper(WrapperConversionType conversionType = WrapperConversionType.Default);
        FunctionWrapper ToFunctionWrapper(WrapperConversionType conversionType = WrapperConversionType.Default);
        FractionWrapper ToFractionWrapper(WrapperConversionType conversionType = WrapperConversionType.Default);

        /// <summary>
        /// Conversions into System.Numerics.Complex or double values, as flat lists or as matrices
        /// held as lists of lists, each steered by the nullOnEntryFailure flag.
        /// </summary>
        List<Complex> ToComplexList(bool nullOnEntryFailure);
        List<double> ToDoubleList(bool nullOnEntryFailure);
        List<List<double>> ToDoubleMatrix(bool nullOnEntryFailure);
        List<List<Complex>> ToComplexMatrix(bool nullOnEntryFailure);

        IWrapper ToSimple(bool mustPreserveAttributes);
        IWrapper GetEvaluationBackupWithoutAttributes();
        ListWrapper ToListWrapper();
        ListWrapper GetContentListWrapper();
        TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe);

        // payloads
        double DoublePayload { get; }
        /// <summary>
        /// The Q-suffixed payloads are nullable counterparts of DoublePayload and ComplexPayload,
        /// so a caller can tell a missing value from a present one.
        /// </summary>
        double? DoubleQPayload { get; }
        Complex ComplexPayload { get; }
        Complex? ComplexQPayload { get; }
        BigInteger? BigIntegerPayload { get; }
        Fraction<BigIntegerWrapper> FractionPayload { get; }
        IUnivariateDistribution UnivariateDistributionPayload { get; }
        FuzzyBool BoolPayload { get; }
        bool IsListWrapper();
        int? IntPayload { get; }
        string GetDisplayStringWithoutAttributes(DecimalDisplayOptions options);
        string StringPayload { get; }
        string ErrorPayload { get; }
        string AnyStringPayload { get; }
        string PayloadToString();
        SigFigDouble SigFigDoublePayload { get; }
        /// <summary>
        /// The comparer argument is optional and defaults to null when omitted.
        /// </summary>
        bool MathEquals(IWrapper other, WrapperEqualityComparer comparer = null);
        int GetMathHashCode();
        bool ShouldRoundTrip();
        WrapperType GetWrapperType(bool math = true);
        void Accept(IWrapperVisitor visitor);
        T Accept<T>(ITypedWrapperVisitor<T> visitor);
        IWrapper CloneIWrapper();
        bool BecomeClone(IWrapper other);
        string GetLocalEncodingAfterSimplificationWithoutAttributes(EncodingAttributeHandling handling);
    }

    /// <summary>
    /// Visitor with no return value over the same thirteen concrete wrapper types as
    /// ITypedWrapperVisitor, reached through Accept(IWrapperVisitor).
    /// </summary>
    public interface IWrapperVisitor
    {
        void Visit(BoolWrapper wrapper);
        void Visit(ComplexWrapper wrapper);
        void Visit(DoubleWrapper wrapper);
        void Visit(ErrorWrapper wrapper);
        void Visit(ListWrapper wrapper);
        void Visit(SigFigDoubleWrapper wrapper);
        void Visit(FractionWrapper wrapper);
        void Visit(StringWrapper wrapper);
        void Visit(UnivariateDistributionWrapper wrapper);
        void Visit(NullWrapper wrapper);
        void Visit(FunctionWrapper wrapper);
        void Visit(BigIntegerWrapper wrapper);
        void Visit(VariableWrapper wrapper);
    }
}

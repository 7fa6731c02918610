/*
 * Wraps a double that carries a count of significant figures as an expression-tree leaf. Display
 * and local encoding come from the SigFigDouble payload; display without explicit options uses
 * lossless settings. Conversions to double, to complex and to the evaluation backup all give the
 * plain value and drop the significant-figure count. The class also implements
 * IOverrideNumberDisplaySettings by handing the raw settings to the payload, so the number's
 * precision can change how it is shown. Equality is left wholly to the comparer, which receives
 * the other leaf's SigFigDouble payload.
 */
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public class SigFigDoubleWrapper : Wrapper<SigFigDouble>, IOverrideNumberDisplaySettings
    {
        /// <summary>
        /// Lossless options are used here so the default display does not round away digits the
        /// payload holds.
        /// </summary>
        public override string DisplayStringWithoutAttributes
        {
            get
            {
                SigFigDouble me = GetPayload();
                DecimalDisplayOptions options = DecimalDisplayOptionsFactory.Lossless;
                return me.DisplayString( options );
            }
        }

        /// <summary>
        /// Evaluation falls back to a plain double, so significant-figure tracking stops at that
        /// point.
        /// </summary>
        public override IWrapper GetEvaluationBackupWithoutAttributes()
        { return Wrappers.Double(GetPayload().Value); }

        public override DoubleWrapper ToDoubleWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        { return Wrappers.Double(GetPayload().Value); }

        /// <summary>
        /// Builds a real-only complex number from the raw value. The significant-figure count is
        /// not carried over.
        /// </summary>
        public override ComplexWrapper ToComplexWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        { return new ComplexWrapper(GetPayload().Value); }

        /// <summary>
        /// Already the target type, so the same instance comes back with no copy.
        /// </summary>
        public override SigFigDoubleWrapper DoToSigFigDoubleWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return this;
        }

        /// <summary>
        /// The imaginary part is always zero. The real part comes from the base class's
        /// DoublePayload, not directly from the payload here.
        /// </summary>
        public override Complex? ComplexQPayload
        {
            get
            {
                return new Complex(DoublePayload, 0);
            }
        }

        public override double? DoubleQPayload
        {
            get
            {
                return GetPayload().Value;
            }
        }

        public override SigFigDouble SigFigDoublePayload
        {
            get
            {
                return GetPayload();
            }
        }

        /// <summary>
        /// Caller-supplied options go straight to the payload, unlike the property above, which
        /// always uses lossless settings.
        /// </summary>
        public override string GetDisplayStringWithoutAttributes(DecimalDisplayOptions options)
        {
            return GetPayload().DisplayString(options);
        }

        public SigFigDoubleWrapper(SigFigDouble payload) : base(payload)
        {
        }

        public SigFigDoubleWrapper(double value, int sigFigs) : this(new SigFigDouble(value, sigFigs))
        {
        }

        /// <summary>
        /// Visitor entry points: each hands the concrete SigFigDoubleWrapper to the matching Visit
        /// overload.
        /// </summary>
        public override void Accept(IWrapperVisitor visitor) { visitor.Visit(this); }
        public override T Accept<T>(ITypedWrapperVisitor<T> visitor) { return visitor.Visit(this); }
        public override void Accept(ITreeTokenVisitor visitor)
        { visitor.Visit(this); }

        /// <summary>
        /// Double dispatch: the other leaf's SigFigDoubleWrapper overload runs, so the visitor
        /// receives (other, this) with concrete types.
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

        public int GetExponentOfLastSignificantDigit()
        {
            return GetPayload().GetExponentOfLastSignificantDigit();
        }

        /// <summary>
        /// The payload's own Clone supplies the copy, so a cloned wrapper does not share a
        /// SigFigDouble with the original.
        /// </summary>
        public override SigFigDouble ClonePayload(SigFigDouble cloneMe)
        {
            return cloneMe.Clone();
        }

        public SigFigDoubleWrapper(SigFigDoubleWrapper cloneMe) : base(cloneMe)
        {
        }

        /// <summary>
        /// Cloning goes through the copy constructor.
        /// </summary>
        public override IWrapper CloneIWrapper()
        { 
            return new SigFigDoubleWrapper(this);
        }

        public override WrapperType GetWrapperType(bool math = true)
        { 
            return WrapperTypes.SigFigReal;
        }

        /// <summary>
        /// A comparer left as null becomes the Math comparer. The other leaf's SigFigDouble payload
        /// is passed as it is, even when that leaf is another type, so the comparer decides how a
        /// missing payload compares.
        /// </summary>
        public override bool MathEquals(IWrapper other, WrapperEqualityComparer comparer = null)
        {
            comparer = comparer ?? WrapperEqualityComparers.Math;
            var thisPayload = GetPayload();
            var otherPayload = other.SigFigDoublePayload;
            return comparer.SigFigDoublesAreEqual(thisPayload, otherPayload);
        }

        /// <summary>
        /// Always a single token with no parentheses, whatever precedence the caller passes.
        /// </summary>
        public override TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
        {
            return TokenExpressions.Singleton(this);
        }

        /// <summary>
        /// The encoding is the payload's ToString(true). The handling argument is not used.
        /// </summary>
        public override string GetLocalEncodingAfterSimplificationWithoutAttributes(EncodingAttributeHandling handling)
        { return GetPayload(  ).ToString(true); }

        public NumberDisplaySettings OverrideSettings(NumberDisplaySettings rawSettings)
        {
            return GetPayload().OverrideSettings(rawSettings);
        }
    }
}

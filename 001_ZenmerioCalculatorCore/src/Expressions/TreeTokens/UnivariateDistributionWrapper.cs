/*
 * Wraps a MathNet IUnivariateDistribution as a calculator value, together with a name used only
 * for display. It shows as the name followed by " distribution", converts to a single-token
 * expression, and always reports the UnivariateDistribution wrapper type. In pair visiting, both
 * sides are upcast to IWrapper, so the visitor handles every distribution pairing through its
 * generic overload. Math equality compares payload references.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using MathNet.Numerics.Distributions;
using System;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public class UnivariateDistributionWrapper : Wrapper<IUnivariateDistribution>
    {
        /// <summary>
        /// The name is kept apart from the payload; it feeds only the display string and is copied
        /// on clone.
        /// </summary>
        public UnivariateDistributionWrapper(IUnivariateDistribution distribution, string distributionName)
            : base(distribution)
        {
            DistributionName = distributionName;
        }

        public override UnivariateDistributionWrapper ToUnivariateDistributionWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            return this;
        }

        public override IUnivariateDistribution UnivariateDistributionPayload
        {
            get
            {
                return GetPayload();
            }
        }

        /// <summary>
        /// The as cast gives null when the payload isn't an IContinuousDistribution.
        /// </summary>
        public IContinuousDistribution GetContinuousPayload()
        {
            return GetPayload() as IContinuousDistribution;
        }

        #region LeafPairVisitor

        /// <summary>
        /// Double dispatch: the other leaf's typed Accept runs with this wrapper as its argument,
        /// so the visitor sees (other, this); the cast throws if otherLeaf isn't an
        /// IPairVisitorAccepter.
        /// </summary>
        public override void AcceptReversed(ILeafPairVisitor visitor, IWrapper otherLeaf)
        {
            ((IPairVisitorAccepter)otherLeaf).Accept(visitor, this);
        }

        /// <summary>
        /// Both casts to IWrapper make overload resolution pick the visitor's (IWrapper, IWrapper)
        /// Visit for every partner type, including another distribution.
        /// </summary>
        public override void Accept(ILeafPairVisitor visitor, VariableWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, BigIntegerWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, BoolWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, ComplexWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, DoubleWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, ErrorWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, FractionWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, FunctionWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, ListWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, NullWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, SigFigDoubleWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, StringWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        public override void Accept(ILeafPairVisitor visitor, UnivariateDistributionWrapper otherLeaf)
        {
            visitor.Visit((IWrapper)this, (IWrapper)otherLeaf);
        }

        #endregion

        public string DistributionName { get; set; }

        /// <summary>
        /// A name of "Normal" displays as "Normal distribution"; a null name leaves just "
        /// distribution".
        /// </summary>
        public override string DisplayStringWithoutAttributes => DistributionName + " distribution";

        public override TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
        {
            // The whole wrapper becomes one token, whatever precedence is passed in.
            return TokenExpressions.Singleton(this);
        }

        public override WrapperType GetWrapperType(bool math = true)
        {
            return WrapperTypes.UnivariateDistribution;
        }

        #region ICloneable

        public UnivariateDistributionWrapper(UnivariateDistributionWrapper cloneMe)
            : base(cloneMe)
        {
            // The name is copied here because the base copy constructor only deals with the
            // payload.
            this.DistributionName = cloneMe.DistributionName;
        }

        public override IWrapper CloneIWrapper()
        {
            return new UnivariateDistributionWrapper(this);
        }
        #endregion

        #region TreeToken
        #region ITreeTokenVisitorApplicable 

        public override void Accept(IWrapperVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override T Accept<T>(ITypedWrapperVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }

        #endregion

        #region IMathEquatable 

        /// <summary>
        /// == on interface references is reference equality, so two wrappers are math-equal only
        /// when they hold the same distribution object. Two separately built distributions with
        /// equal parameters compare false, and so does any other whose conversion gives null.
        /// </summary>
        public override bool MathEquals(IWrapper other, WrapperEqualityComparer comparer = null)
        {
            bool result = false;
            UnivariateDistributionWrapper otherDistribution = other.ToUnivariateDistributionWrapper(WrapperConversionType.Default);
            if (otherDistribution != null)
            {
                result = otherDistribution.GetPayload() == this.GetPayload();
            }
            return result;
        }
        #endregion
        #endregion
    }
}

/*
 * A payload-free leaf that stands for the null value. Every instance counts as equal to every
 * other NullWrapper, hashes to the same constant, and clones to itself. It adds no tokens to an
 * expression. Its display text is "null" only under a test operating system and empty otherwise.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public class NullWrapper : Wrapper
    {
        public override string PayloadToString()
        { return "null"; }

        public override WrapperType GetWrapperType(bool math = true)
        { 
            return WrapperTypes.Null;
        }

        /// <summary>
        /// Succeeds only when the source is also a NullWrapper. There is no state to copy, so
        /// "becoming" it needs no other work.
        /// </summary>
        public override bool BecomeClone(IWrapper other)
        {
            if(other is NullWrapper)
                return true;
            else
                return false;
        }

        public override TreeTokenType TokenType
        {
            get
            {
                return TreeTokenType.NULL;
            }
        }

        /// <summary>
        /// Tests see the word "null" so their output is readable. Users see nothing in its place.
        /// </summary>
        public override string DisplayStringWithoutAttributes
        {
            get
            {
                if(WJOperatingSystem.Current.IsTest())
                    return "null";
                return "";
            }
        }

        public override bool MathEquals(IWrapper other, WrapperEqualityComparer comparer = null)
        {
            return other is NullWrapper;
        }

        /// <summary>
        /// A fixed constant keeps every instance hashing alike, matching MathEquals, which treats
        /// all NullWrappers as equal.
        /// </summary>
        public override int GetMathHashCode()
        {
            return 666;
        }

        /// <summary>
        /// An empty expression, so a null leaf adds no tokens to rebuilt expression text.
        /// </summary>
        public override TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
        {
            return new TokenExpression();
        }

        /// <summary>
        /// Returns the same object rather than a copy, so callers that expect a separate instance
        /// share this one.
        /// </summary>
        public override IWrapper CloneIWrapper()
        { 
            return this;
        }

        public override void Accept(IWrapperVisitor visitor) { visitor.Visit(this); }
        public override T Accept<T>(ITypedWrapperVisitor<T> visitor) { return visitor.Visit(this); }

        /// <summary>
        /// Double dispatch: the other leaf's NullWrapper overload runs, so the visitor receives
        /// (other, this) with concrete types.
        /// </summary>
        public override void AcceptReversed(ILeafPairVisitor visitor, IWrapper otherLeaf)
        { otherLeaf.Accept(visitor, this); }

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
    }
}

/*
 * Wraps a text value as an expression-tree leaf. It can unescape quotes when built and can escape
 * them again on request. Equality is an exact match on the string payloads of leaves that report
 * IsString, whatever comparer is passed. When the leaf is turned into tokens it becomes a string
 * token. When encoded it asks for a space on both sides. In non-strict conversions it can become
 * an error leaf that carries the same text.
 */
using System;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public class StringWrapper : Wrapper<string>
    {
        public override TreeTokenType TokenType
        {
            get
            {
                return TreeTokenType.STRING;
            }
        }

        /// <summary>
        /// Only leaves that report IsString can match, and they must have the same StringPayload
        /// under C# string ==, which is case-sensitive and ordinal. The comparer argument is
        /// ignored.
        /// </summary>
        public override bool MathEquals(IWrapper other, WrapperEqualityComparer comparer = null)
        {
            bool ret = false;
            if (other.IsString())
            {
                if (other.StringPayload == StringPayload)
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Both spacing hooks return 1, asking the encoder for a space on each side of the string.
        /// </summary>
        public override int EncodingWantsSpaceAfter()
        { return 1; }

        public override int EncodingWantsSpaceBefore()
        { return 1; }

        public override void Accept(ITreeTokenVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// With shouldUnescape true, quotes in the input are unescaped before storing. With the
        /// default false, the text is stored as given.
        /// </summary>
        public StringWrapper(string str, bool shouldUnescape = false) : base(StringAdditions.UnescapeQuotesIf(str, shouldUnescape))
        {
        }

        public StringWrapper(StringWrapper cloneMe) : base(cloneMe)
        {
        }

        public override TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
        {
            return TokenExpressions.String(GetPayload());
        }

        public override bool IsString()
        {
            return true;
        }

        /// <summary>
        /// Strict conversion refuses with null. Otherwise the text is turned into an error leaf.
        /// </summary>
        public override ErrorWrapper ToErrorWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            if(conversionType == WrapperConversionType.Strict)
                return null;
            return new ErrorWrapper(GetPayload());
        }

        /// <summary>
        /// Shows the raw payload with no surrounding quotes. Use QuoteEscapedPayload when the text
        /// must survive being written back into an expression.
        /// </summary>
        public override string DisplayStringWithoutAttributes
        {
            get
            {
                return GetPayload();
            }
        }

        public string QuoteEscapedPayload()
        {
            return StringAdditions.EscapeQuotes(GetPayload());
        }

        /// <summary>
        /// Cloning goes through the copy constructor.
        /// </summary>
        public override IWrapper CloneIWrapper()
        {
            return new StringWrapper(this);
        }

        public override void Accept(IWrapperVisitor visitor) { visitor.Visit(this); }
        public override T Accept<T>(ITypedWrapperVisitor<T> visitor) { return visitor.Visit(this); }

        /// <summary>
        /// Double dispatch: the other leaf's StringWrapper overload runs, so the visitor receives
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

        public override WrapperType GetWrapperType(bool math = true)
        {
            return WrapperTypes.String;
        }
    }
}

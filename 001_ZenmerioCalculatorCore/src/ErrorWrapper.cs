/*
 * Wraps an error message string as a calculator value, so it moves through the same visitor,
 * comparison, conversion and encoding paths as the numeric wrappers. Equality goes to a
 * WrapperEqualityComparer, which is the math comparer unless one is passed, so whether two errors
 * match depends on the comparer chosen. Pair visitors reach it by double dispatch: AcceptReversed
 * hands this error to the other leaf, and the typed Accept overloads here pass the error and the
 * other leaf to the visitor. Conversions to token expressions, string wrappers and encodings all
 * read the same payload.
 */
using System;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Maths.Numbers;
using JetBrains.Annotations;

namespace Zenmerio.Calculator.Core
{
    public class ErrorWrapper : Wrapper<string>
    {
        public override bool MathEquals([CanBeNull] IWrapper other, [CanBeNull] WrapperEqualityComparer comparer = null)
        {
            // A null comparer falls back to the math comparer, under which two errors never
            // compare equal even when their messages match; the equivalence comparer compares the
            // message text instead.
            comparer = comparer ?? WrapperEqualityComparers.Math;
            return comparer.ErrorWrapperEquals(this, other);
        }

        public override string ErrorPayload => GetPayload();

        public ErrorWrapper([NotNull] string errorMessage) : base(errorMessage)
        {
            CommonDebug.Ignore();
        }

        public ErrorWrapper([NotNull] ErrorWrapper cloneMe) : base(cloneMe)
        {
            
        }


        public override TokenExpression ToTokenExpressionImplementation([NotNull] OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
        {
            return TokenExpressions.Error(GetPayload());
        }

        public override ErrorWrapper ToErrorWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            // this is unusual, but an error wrapper really is an error wrapper
            return this;
        }

        public override StringWrapper ToStringWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
        {
            // Strict conversion will not turn an error into a string and returns null; any other
            // conversion type yields a StringWrapper holding the message.
            if (conversionType == WrapperConversionType.Strict) return null;
            return new StringWrapper(GetPayload(), false);
        }

        public override Boolean IsError()
        {
            return true;
        }

        public override string DisplayStringWithoutAttributes => GetPayload();

        /// <summary>
        /// Clones through the copy constructor, so the clone carries the same message.
        /// </summary>
        public override IWrapper CloneIWrapper()
        {
            return new ErrorWrapper(this);
        }

        public override void Accept([NotNull] IWrapperVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override T Accept<T>(ITypedWrapperVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }

        /// <summary>
        /// Casts the other leaf to IPairVisitorAccepter and calls its Accept overload for
        /// ErrorWrapper, so dispatch resolves on the concrete types of both leaves.
        /// </summary>
        public override void AcceptReversed(ILeafPairVisitor visitor, IWrapper otherLeaf)
        {
            ((IPairVisitorAccepter)otherLeaf).Accept(visitor, this);
        }

        /// <summary>
        /// In this overload and the ones below, the visitor receives this error first and the other
        /// leaf second; the overload is picked by the other leaf's static type.
        /// </summary>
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

        /// <summary>
        /// The error type is reported whatever value math has.
        /// </summary>
        public override WrapperType GetWrapperType(Boolean math = true)
        {
            return WrapperTypes.Error;
        }

        /// <summary>
        /// The message is placed as is between the quotes, so a payload of Parse error! encodes as
        /// Error("Parse error!").
        /// </summary>
        public override string GetLocalEncodingAfterSimplificationWithoutAttributes(EncodingAttributeHandling handling)
        {
            var errorMessage = GetPayload();
            return $"Error(\"{errorMessage}\")";
        }

    }
}

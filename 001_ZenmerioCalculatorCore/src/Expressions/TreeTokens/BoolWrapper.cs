/*
 * Holds a true/false value as an expression leaf: it reports itself as a bool, exposes the value
 * as a FuzzyBool for equality, prints lowercase "true"/"false", and joins the same pair-visitor
 * double dispatch as the other leaf wrappers. CreateOrUpdate lets callers overwrite the payload of
 * an instance they already have instead of allocating a new one.
 */
using Zenmerio.Common;
using System;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
	public class BoolWrapper : Wrapper<bool>
	{
		public BoolWrapper(bool payload) : base(payload) { }
		public BoolWrapper(BoolWrapper cloneMe) : base(cloneMe) { }
		public override bool IsBool()
		{
			return true;
		}
		/// <summary>
		/// When existing is null a new wrapper is made; otherwise the passed instance is mutated
		/// and returned, so every other holder of that object sees the new value.
		/// </summary>
		public static BoolWrapper CreateOrUpdate(bool payload, BoolWrapper existing = null)
		{
			if (existing == null)
			{
				existing = new BoolWrapper(payload);
			}
			else
			{
				existing.SetPayload(payload);
			}
			return existing;
		}
		/// <summary>
		/// Converts the stored bool into a FuzzyBool on every read; nothing is cached.
		/// </summary>
		public override FuzzyBool BoolPayload
		{
			get
			{
				return FuzzyBoolAdditions.FromBool(this.GetPayload());
			}
		}

		public override IWrapper CloneIWrapper()
		{
			return new BoolWrapper(this);
		}


		/// <summary>
		/// bool.ToString yields "True"/"False", lowered here to "true"/"false".
		/// </summary>
		public override string DisplayStringWithoutAttributes => this.GetPayload().ToString().ToLowerInvariant();



		public override TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
		{
			// Puts this very instance into the token expression, so later SetPayload calls on it
			// show through in that expression.
			return TokenExpressions.Singleton(this);
		}

		public override void Accept(IWrapperVisitor visitor)
		{
			visitor.Visit(this);
		}
		public override T Accept<T>(ITypedWrapperVisitor<T> visitor)
		{
			return visitor.Visit(this);
		}

		/// <summary>
		/// The other leaf's overload for BoolWrapper runs, passing its own type to the visitor
		/// first.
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



		public override WrapperType GetWrapperType(bool math = true)
		{
			return WrapperTypes.Boolean;
		}
		/// <summary>
		/// Compares the FuzzyBool payloads of both sides; the comparer argument plays no part here.
		/// </summary>
		public override bool MathEquals(IWrapper other, WrapperEqualityComparer comparer = null)
		{
			return BoolPayload == other.BoolPayload;
		}
	}
}

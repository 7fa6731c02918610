using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using System;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
	public class ComplexWrapper : Wrapper<Complex>
	{

		public ComplexWrapper(Complex payload) : base(payload) { }
		/// <summary>
		/// Builds a new Complex from the real and imaginary parts; since Complex is a struct this
		/// is a value copy of the same number.
		/// </summary>
		public override Complex ClonePayload(Complex cloneMe)
		{
			return new Complex(cloneMe.Real,cloneMe.Imaginary);
		}
		public ComplexWrapper(double real, double imaginary) : this(new Complex(real, imaginary)) { }
		
		public ComplexWrapper(ComplexWrapper cloneMe) : base(cloneMe) { }
		public override string GetAntlrString()
		{
			return GetPayload().ToString(true);
		}
		public override double? DoubleQPayload => this.GetPayload().ToDoubleQ();
		public override Complex? ComplexQPayload => this.GetPayload();

		public static ComplexWrapper CreateOrUpdate(Complex payload,ComplexWrapper existing)
		{
			if (existing == null)
			{
				existing = new ComplexWrapper(payload);
			}else
			{
				existing.SetPayload(payload);
			}
			return existing;
		}
        #region displaying

		public override string DisplayStringWithoutAttributes => this.GetPayload().DisplayString(DecimalDisplayOptionsFactory.GenericForUser);
        public override string GetDisplayStringWithoutAttributes(DecimalDisplayOptions options)
        {
            return this.GetPayload().DisplayString(options);
        }
        #endregion
        public override IWrapper CloneIWrapper()
		{
			return new ComplexWrapper(this);
		}

		/// <summary>
		/// The as-cast yields null for any other wrapper type, so passing a DoubleWrapper here
		/// creates a new ComplexWrapper instead of reusing it.
		/// </summary>
		public static ComplexWrapper CreateOrUpdate(Complex payload,IWrapper existing)
		{
			var complex = existing as ComplexWrapper;
			return CreateOrUpdate(payload, complex);
		}

		public override ComplexWrapper ToComplexWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
		{
			return this;
		}
		public override DoubleWrapper ToDoubleWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
		{
			var result =  DoubleWrapper.FromDoubleQ(ComplexPayload.ToDoubleQ()) ?? Wrapper.NaN;
			result.DeepCopyAttributesFrom(this, true);
			return result;
		}
		/// <summary>
		/// If the real conversion is NaN the complex itself is kept; otherwise the DoubleWrapper
		/// replaces it, and attributes are copied according to mustPreserveAttributes.
		/// </summary>
		public override IWrapper ToSimple(bool mustPreserveAttributes)
		{
			var tryReal = ToDoubleWrapper(); 
			Wrapper result = tryReal;
			if (tryReal.IsNaN()) result = this;
			result.DeepCopyAttributesFrom(this, mustPreserveAttributes);
			return result;
		}
		public override TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
		{
			return TokenExpressions.Constant(GetPayload());
		}
		/// <summary>
		/// Creates a new instance on each access, so callers can mutate the result freely.
		/// </summary>
		public static ComplexWrapper NaN => new ComplexWrapper(ComplexAdditions.NaN);

		public override string GetLocalEncodingAfterSimplificationWithoutAttributes(EncodingAttributeHandling handling)
		{
			var payload = GetPayload();
			var r = payload.Real;
			var i = payload.Imaginary;
			// Writes both parts with ToStringLossless inside a Complex(re, im) call so the
			// encoding can be read back without losing digits.
			string result = $"Complex({r.ToStringLossless()}, {i.ToStringLossless()})"; 
			return result;
		}
		/// <summary>
		/// Without a real value the answer is 1; otherwise the same spacing rule as a plain double
		/// applies.
		/// </summary>
		public override int EncodingWantsSpaceAfter()
		{
			var x = this.DoubleQPayload;
			if (x == null) return 1;
			return x.Value.WantsSpaceAfterEncoding();
		}
		/// <summary>
		/// With math false the type is always Complex; with math true NaN is tested before Real, so
		/// a NaN value never reports Real.
		/// </summary>
		public override WrapperType GetWrapperType(bool math=true)
		{
			if (math)
			{
				var payload = GetPayload();
				if (payload.IsNaN()) return WrapperTypes.NaN;
				if (payload.IsReal()) return WrapperTypes.Real;
			}
			return WrapperTypes.Complex;
		}

		public override void Accept(IWrapperVisitor visitor)
		{
			visitor.Visit(this);
		}
		public override T Accept<T>(ITypedWrapperVisitor<T> visitor)
		{
			return visitor.Visit(this);
		}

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

		public override bool MathEquals(IWrapper other, WrapperEqualityComparer comparer = null)
		{
			comparer = comparer ?? WrapperEqualityComparers.Math;
			// Delegates to the comparer, which defaults to WrapperEqualityComparers.Math, against
			// the other leaf's ComplexPayload.
			var result = comparer.ComplexNumbersAreEqual(GetPayload(), other.ComplexPayload);
			return result;
		}
	}

}

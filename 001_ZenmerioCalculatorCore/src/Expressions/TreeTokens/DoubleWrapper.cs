/*
 * Holds a double as an expression leaf and decides how it is shown and encoded: a value carrying
 * the display string "π" or "e" and exactly equal to Math.PI or Math.E encodes as that symbol, any
 * other value as a lossless number string. Display uses eight decimal places by default or
 * caller-supplied options. RefuseToEncodeDisplayString and GetLocalEncoding check for those
 * symbols so the display string is not written a second time as an attribute. The wrapper converts
 * to Complex, SigFigDouble and nullable double forms, offers CreateOrUpdate for reuse, and joins
 * the pair-visitor double dispatch.
 */
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using System;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
	public class DoubleWrapper : Wrapper<double>, INumericWrapper
	{
		public DoubleWrapper(double payload) : base(payload) { }
		public DoubleWrapper(DoubleWrapper cloneMe) : base(cloneMe) { }
		public override string GetDisplayStringWithoutAttributes(DecimalDisplayOptions options)
		{
			return this.GetPayload().DisplayString(options);
		}
        #region override this only if not using the NumberFormat
        public override int EncodingWantsSpaceAfter()
        {
            return this.GetPayload().WantsSpaceAfterEncoding();
        }
        #endregion
        #region pay no attention
        public override string GetAntlrString()
		{
			return GetPayload().ToStringLossless();
		}
		#endregion
		#region math

		public override double? DoubleQPayload => GetPayload();
		/// <summary>
		/// The real value becomes a complex number with imaginary part 0.
		/// </summary>
		public override Complex? ComplexQPayload => new Complex(GetPayload(), 0);
		/// <summary>
		/// Uses Int32.MaxValue as the significant-figure count, so a plain double carries no
		/// significant-figure limit.
		/// </summary>
		public override SigFigDouble SigFigDoublePayload => new SigFigDouble(GetPayload(), Int32.MaxValue);
		public override SigFigDoubleWrapper DoToSigFigDoubleWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
		{
			return new SigFigDoubleWrapper(this.SigFigDoublePayload);
		}

		#endregion
		#region displaying
		public override string DisplayStringWithoutAttributes
		{
			// DisplayStringWithoutAttributes always uses eight decimal places; callers needing
			// other formatting use GetDisplayStringWithoutAttributes with options.
			get => GetPayload().DisplayString(DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(8));
		}
		public override string GetLocalEncodingAfterSimplificationWithoutAttributes(EncodingAttributeHandling handling)
		{
			string local = null;
			// GetAttributes(false) may be null; the ?. then leaves displayString null and the
			// value falls through to the numeric encoding.
			var displayString = GetAttributes(false)?.AttributeDisplayString;
			var value = GetPayload();
			// Both conditions are required: a value tagged "π" but equal to 3.14 is encoded as
			// digits, not as the symbol.
			if (displayString == "π" && value == Math.PI){
				local = displayString;
			}
			else if (displayString == "e" && value == Math.E){
				local = displayString;
			}else{
				local = value.ToStringLossless();
			}
			return local;
		}
		public override bool RefuseToEncodeDisplayString()
		{
			var local = GetLocalEncodingWithoutAttributes(EncodingAttributeHandlings.None);
			// A symbol encoding already states the value, so the display string is refused as a
			// separate attribute.
			if (local == "e" || local == "π"){
				return true;
			}
			return base.RefuseToEncodeDisplayString();
		}
		
		public override string GetLocalEncoding(EncodingAttributeHandling handling)
		{
			var local = GetLocalEncodingWithoutAttributes(handling);
			string local2;
			if (local == "e" || local == "π")
			{
				// With exactly one attribute the symbol alone is the encoding; otherwise the
				// remaining attributes are encoded with the display string removed from the
				// handling so it is not repeated.
				if (this.Attributes.AttributeCount() == 1)
				{
					local2 = local;
				}else
				{
					var sub = handling.WithoutDisplayString();
					local2 = this.GetEncodingIncludingAttributes(local, sub);
                }
				
			}else
			{
				local2 = base.GetLocalEncoding(handling);
			}
            return local2;
			
		}
		public override ITreeToken Clone()
		{
			// Routes through CloneIWrapper so Clone returns a new DoubleWrapper.
			return CloneIWrapper();
		}
		/// <summary>
		/// A null existing gets a new wrapper; otherwise the passed instance is mutated in place
		/// and returned.
		/// </summary>
		public static DoubleWrapper CreateOrUpdate(double payload, DoubleWrapper existing)
		{
			if (existing == null)
			{
				existing = new DoubleWrapper(payload);
			}
			else
			{
				existing.SetPayload(payload);
			}
			return existing;
		}
		public static DoubleWrapper CreateOrUpdate(double payload,IWrapper existing)
		{
			// Any non-DoubleWrapper argument casts to null, so a new wrapper is created.
			var dd = existing as DoubleWrapper;
			return DoubleWrapper.CreateOrUpdate(payload, dd);
		}
		public override ComplexWrapper ToComplexWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
		{
			return new ComplexWrapper(DoublePayload);
		}
		public override DoubleWrapper ToDoubleWrapper(WrapperConversionType conversionType = WrapperConversionType.Default)
		{
			// Returns this, not a copy, so changes to the result affect the original.
			return this;
		}
		public override IWrapper CloneIWrapper()
		{
			return new DoubleWrapper(this);
		}
		public override TokenExpression ToTokenExpressionImplementation(OperatorPrecedence wrapIfOperatorPrecedenceIsLessThanMe)
		{
			var result = TokenExpressions.Constant(GetPayload());
			// The attributes of this wrapper are copied onto the first token of the constant
			// expression.
			result[0].CloneAttributes(this);
			return result;
		}
		public override IWrapper GetEvaluationBackupWithoutAttributes()
		{
			// The evaluation backup is a complex number with zero imaginary part, via the implicit
			// double-to-Complex conversion.
			return new ComplexWrapper(GetPayload());
		}
		#endregion
		#region static methods

		public static DoubleWrapper FromDoubleQ(double? x)
		{
			DoubleWrapper result = null;
			if (x != null) result = Wrappers.Double(x.Value);
			return result;
		}

		#endregion
		public bool IsNaN()
		{
			return Double.IsNaN(this.GetPayload());
		}

		public override WrapperType GetWrapperType(bool math = true)
		{
			// A NaN payload reports NaN only when math is true; otherwise every value reports
			// Real.
			if (math && Double.IsNaN(this.GetPayload())) return WrapperTypes.NaN;
			return WrapperTypes.Real;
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


		public override bool MathEquals(IWrapper other, WrapperEqualityComparer comparer =null)
		{
			comparer = comparer ?? WrapperEqualityComparers.Math;
			// Delegates to the comparer, defaulting to WrapperEqualityComparers.Math, against the
			// other leaf's DoublePayload.
			var result = comparer.DoublesAreEqual(GetPayload(), other.DoublePayload);
			return result;
		}
	}
}

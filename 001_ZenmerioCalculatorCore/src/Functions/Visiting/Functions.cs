/*
 * Implements calculator functions as subclasses of UnwrappingFunction: addition, exponentiation,
 * radians to degrees, random integer, real part, three rounding modes, QR factorization, full row
 * reduction and single row-reduction steps. Each class overrides typed hooks, such as Fxx for
 * doubles, Fzz for complex values, FBigBig for big integers, Ff or Fff for fractions and Fl, Fll
 * or Flz for lists. Each hook reports its outcome through _SetResult, _SetResultWrapper, _SetError
 * or a direct assignment to _Result. Some hooks call other hooks of the same object, for example
 * Power.Fxx falling through to Fzz, so the callee's result becomes the caller's result. The
 * classes also supply display names, verbs, continuity flags and partial derivatives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using System.Numerics;
using System.Diagnostics.Contracts;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common.Maths.Numbers;
using MathNet.Numerics.LinearAlgebra.Factorization;
using MathNet.Numerics.LinearAlgebra;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
	/// <summary>
	/// Addition, marked associative and commutative, with Zero as its identity element and "+" as
	/// its infix symbol.
	/// </summary>
	internal class Plus : UnwrappingFunction, IInfixOperatorFormat
	{
		public override Boolean IsAssociative { get { return true; } }
		public override Boolean IsCommutative { get { return true; } }

		public override SimplificationModel SimplificationModel { get { return SimplificationModels.Plus; } }

		override protected void Fzz(Complex x, Complex y)
		{
			Complex result = x + y;

			// A non-finite sum of two finite inputs is reported as overflow, while an infinite
			// input passes its infinite sum through as a normal result.
			if (!result.IsFinite() && x.IsFinite() && y.IsFinite())
			{	// overflow
				this._SetError("complex overflow");
			}
			else
			{
				this._SetResult(result);
			}
		}

		public override IWrapper Identity { get { return Wrappers.Zero; } }

		override protected void Fxx(Double x, Double y)
		{
			Double result = x + y;

			this._SetResult(result);
			CommonDebug.Assert(this._Result != null);
		}

		override protected void Fll(ListWrapper list1, ListWrapper list2)
		{
			// Lists are combined through the EachWithCheck strategy, and its wrapper is assigned
			// straight to _Result instead of going through _SetResult.
			IWrapper result = ListListStrategies.EachWithCheck.F(this, list1, list2);
			this._Result = result;
		}

		override protected void Fff(Fraction<BigIntegerWrapper> x, Fraction<BigIntegerWrapper> y)
		{
			Fraction<BigIntegerWrapper> result = x + y;

			this._SetResult(result);
		}

		public override String FunctionName { get { return "plus"; } }

		override public String GetParserName() { return "Plus"; }

		override public String GetVerb() { return "add"; }

		override public String GetConjunction() { return "to"; }

		public override ContinuityType AlwaysContinuous(Int32 inputIndex, Int32 totalInputs)
		{
			return ContinuityType.Continuous;
		}

		override protected Int32 GetNSigFigsForResult(SigFigDouble x, SigFigDouble y, Double output)
		{
			return GetAddSubtractSigFigs(x, y, output);
		}

		/// <summary>
		/// The result is limited by whichever input's last significant digit sits in the higher
		/// place. For example, 12.3 (exponent -1) plus 4.56 (exponent -2) gives a last place of -1;
		/// if OrderOfMagnitude of 16.86 is 1, the result is 1 - (-1) + 1 = 3 significant figures.
		/// </summary>
		public static Int32 GetAddSubtractSigFigs(SigFigDouble x, SigFigDouble y, Double output)
		{
			Int32 xExponent = x.GetExponentOfLastSignificantDigit();
			Int32 yExponent = y.GetExponentOfLastSignificantDigit();

			Int32 lastDigitPlace = Math.Max(xExponent, yExponent);
			Int32 lastOutputDigit = output.OrderOfMagnitude();
			Int32 result = lastOutputDigit - lastDigitPlace + 1;

			return result;
		}

		/// <summary>
		/// The derivative of a sum with respect to any argument is one, so argIndex and the
		/// arguments are not read.
		/// </summary>
		public override IWrapper PartialDerivativeInternal(Int32 argIndex, ListWrapper wrappedArgs)
		{
			return Wrappers.One;
		}

		public String GetOperatorName()
		{
			return "+";
		}
	}

	internal class Power : UnwrappingFunction, IInfixOperatorFormat
	{
		/// <summary>
		/// Estimates the bit length of x^y as ln(x)·|y|/ln 2, for example 10^5 gives
		/// 2.3026·5/0.6931 ≈ 16.6, truncated to 16. Bases below 2 give 1, and Int32.MaxValue stands
		/// for "too large" when y does not fit or |y| reaches xMaxForY, the largest exponent whose
		/// estimate stays inside Int32.
		/// </summary>
		public Int32 ApproxBinaryDigits(BigInteger x, BigInteger y)
		{
			Int32 result;

			if (x < 2)
			{
				result = 1;
			}
			else
			{
				result = Int32.MaxValue;
				if (y < Int32.MaxValue)
				{
					Int32 yInt = Math.Abs((Int32)y);
					Double logX = BigInteger.Log(x);
					Double xMaxForY = Int32.MaxValue / logX * Math.Log(2.0);

					if (yInt < xMaxForY)
					{
						result = (Int32)(logX * yInt / Math.Log(2.0));
					}
				}
			}

			return result;
		}

		public override void FBigBig(BigInteger x, BigInteger y)
		{
			if (y >= 0)
			{
				// Powers estimated above 100000 bits are not computed exactly and become the
				// infinite result.
				if (ApproxBinaryDigits(x, y) > 100000)
				{
					this._SetInfiniteResult();
				}
				else
				{
					BigInteger result = x.PowerNonNegativeExponent((Int64)y);

                    this._SetResult(result);
				}
			}
			else
			{
				// A negative exponent is computed as 1/x^|y|. The reciprocal is only formed when
				// the recursive call produced an exact integer; an infinite result gives zero.
				this.FBigBig(x, -y);
				BigIntegerWrapper oldResult = this.GetResult() as BigIntegerWrapper;
				if (oldResult != null)
				{
					IWrapper result = Wrappers.BigFraction(new BigIntegerWrapper(1), oldResult, null);
					this._SetResultWrapper(result);
				}
				else
				{
					this._SetResult(0.0);
				}
			}
		}

		/// <summary>
		/// When x has an exact root of the exponent's denominator, the power stays exact: 8^(2/3)
		/// takes the cube root 2 and then computes 2^2 = 4 through FBigBig. Otherwise the base
		/// class handles the pair.
		/// </summary>
		public override void FBigf(BigInteger x, Fraction<BigIntegerWrapper> y)
		{
			BigInteger ydenom = y.Denominator.GetPayload();
			BigInteger? xval = x.NRootExact(ydenom);

			if (xval == null)
			{
				base.FBigf(x, y);
			}
			else
			{
				BigInteger xxval = xval.Value;
				BigInteger ynum = y.Numerator.GetPayload();

				this.FBigBig(xxval, ynum);
			}
		}

		public override void FfBig(Fraction<BigIntegerWrapper> f, BigInteger y)
		{
			// A base of one gives exactly 1 for any exponent.
			if (f.IsOne())
			{
				this._SetResultWrapper(Wrappers.BigInteger(1));
				return;
			}
			else if (f.IsZero())
			{
				// In this branch a positive y takes its size from the estimated bits of
				// numerator^y plus denominator^y. Above 100000 bits it falls back to the double
				// power, otherwise numerator and denominator are raised exactly. A y of zero or
				// below gives NaN.
				if (y > 0)
				{
					Int32 numeratorSize = ApproxBinaryDigits(f.Numerator.GetPayload(), y);
					Int32 denomSize = ApproxBinaryDigits(f.Denominator.GetPayload(), y);
					Int32 totalSize = numeratorSize + denomSize;

					if (totalSize > 100000)
					{
						Double dVal = f.ToDouble();
						Double dY = y.ToDouble();

						this.Fxx(dVal, dY);
					}
					else
					{
						BigIntegerWrapper newNumerator = Wrappers.BigPower(f.Numerator, y);
						BigIntegerWrapper newDenom = Wrappers.BigPower(f.Denominator, y);

						this._SetResultWrapper(Wrappers.BigFraction(newNumerator, newDenom, null));
					}
				}
				else
				{
					this._SetResultWrapper(Wrappers.NaN);
				}
				return;
			}

			Int32 yInt;
			// An exponent that fits Int32 uses the exact fraction power. Otherwise a positive yInt
			// sends a magnitude below one to 0.0 and any other magnitude to the infinite result.
			Boolean isInt = y.TryToInteger(out yInt);
			if (isInt)
			{
				Fraction<BigIntegerWrapper> result = f.IntegerPower(yInt);
				this._SetResult(result);
			}
			else if (yInt > 0)
			{
				Boolean lessThanOne = f.AbsoluteValue() < Wrappers.BigInteger(1);

				if (lessThanOne)
				{
					this._SetResult(0.0);
				}
				else
				{
					this._SetInfiniteResult();
				}
			}
		}

		public override IWrapper F2(IEvaluationParameter ignored, IWrapper x, IWrapper y)
		{
			// An exponent equal to one returns x unchanged and skips the base evaluation.
			Boolean yIsOne = y.MathEquals(Wrappers.One, WrapperEqualityComparers.Math);

			if (yIsOne)
			{
				return x;
			}

			return base.F2(ignored, x, y);
		}

		/// <summary>
		/// The branches are tried in order. First 0^0 gives NaN. Next, a non-negative base or a
		/// non-negative whole exponent uses the real power. Next, a negative base whose exponent
		/// matches a LongFraction within 1e-12 uses the exact root rule. Anything else goes to the
		/// complex power.
		/// </summary>
		override protected void Fxx(Double x, Double y)
		{
			// 0^0 is undefined
			if (x == 0.0 && y == 0.0)
            {
				this._SetResult(Double.NaN);
            }
			else if (x >= 0 || (y >= 0 && y == (Int32)y))
			{
				Double output = FunctionImplementations.CalculatorPower(x, y);
				this._SetResult(output);
            }
            else if (x < 0 && LongFraction.FromDouble(y) != null && Math.Abs((LongFraction.FromDouble(y).ToDouble() - y)) < 1e-12)
            {
                LongFraction frac = LongFraction.FromDouble(y);
                Complex complResult = FractionalPowerOfNegativeInput(x, frac);
                // The root rule returns a real number when the imaginary part is exactly zero, and
                // only a complex result is kept as complex.
                if (complResult.Imaginary == 0)
                    this._SetResult(complResult.Real);
                else
                    this._SetResult(complResult);
            }
			else
			{
				Complex zx = x;
				Complex zy = y;

				this.Fzz(zx, zy);
			}
		}

        /// <summary>
        /// Raises negative x to numerator/denominator by taking the denominator-th root of |x| from
        /// nroot, raising it to the numerator and then fixing sign or phase. An odd denominator
        /// gives a real result, negative only for an odd numerator: -8^(1/3) = -2, -8^(2/3) = 4. An
        /// even denominator multiplies by e^(iπ·n/d): -4^(1/2) gives 2·e^(iπ/2) = 2i.
        /// </summary>
        public static Complex FractionalPowerOfNegativeInput(Double x, LongFraction frac)
        {
            int denominator = (int)frac.Denominator;
            int numerator = (int)frac.Numerator;
            var negInput = FunctionImplementations.nroot(denominator, -x);
            var rootResult = FunctionImplementations.CalculatorPower(negInput, numerator);

            var result =
                (denominator % 2 == 0) ? 
                    (Complex)rootResult * Complex.FromPolarCoordinates(1, Math.PI * numerator / denominator) : 
                    (numerator % 2 == 0) ? (Complex)rootResult : -(Complex)rootResult;

            return result;
        }

		override protected void Fzz(Complex x, Complex y)
		{
			Complex power = x.ComplexPower(y);

			// A zero power from a nonzero base is reported as underflow, and a NaN power as
			// overflow.
			if (power == 0 && x != 0)
			{	// underflow
				this._SetError("complex underflow");
			}
			else if (power.IsNaN())
			{	// overflow
				this._SetError("complex overflow");
			}
			else
			{
				this._SetResult(power);
			}
		}

		/// <summary>
		/// Significant figures come from two limits and the smaller one wins. One limit uses the
		/// exponent's precision against the magnitude of ln x. The other uses the base's precision
		/// minus the exponent's magnitude. Example: x = 100 (ln ≈ 4.6, magnitude 0) and y = 2.5
		/// (last digit exponent -1) give 1 - 0 = 1, while 3 figures in x with y's magnitude 0 give
		/// 3, so the result has 1.
		/// </summary>
		override protected Int32 GetNSigFigsForResult(SigFigDouble x, SigFigDouble y, Double output)
		{
			Int32 sigFigsFromInputX;

			// An exact exponent puts no limit on this side, and a negative base returns
			// Int32.MaxValue at once.
			if (y.SigFigs == Int32.MaxValue)
			{
				sigFigsFromInputX = Int32.MaxValue;
			}
			else if (x.Value < 0.0)
			{	// Non-integer powers of negative numbers are irrational
				return Int32.MaxValue;
			}
			else
			{
				Int32 numDigitsBeforeInput = Math.Log(x.Value).OrderOfMagnitude();
				Int32 exponentOfExponent = y.GetExponentOfLastSignificantDigit();

				sigFigsFromInputX = -exponentOfExponent - numDigitsBeforeInput;
			}

			Int32 numDigitsBeforeY = y.Value.OrderOfMagnitude();
			Int32 sigFigsOfBase = x.SigFigs;
			Int32 sigFigsFromInputY = sigFigsOfBase == Int32.MaxValue ? Int32.MaxValue : sigFigsOfBase - numDigitsBeforeY;

			Int32 result = Math.Min(sigFigsFromInputX, sigFigsFromInputY);

			return result;
		}

		public override String FunctionName { get { return "Power"; } }
		override public String GetParserName() { return "Power"; }

		override protected void Flz(ListWrapper list, Wrapper scalar)
		{
			IWrapper matrixPower = null;

			// The predicate accepts every entry, so this checks only that the list has the shape
			// of a complex matrix. A NaN scalar or a null from MatrixPower falls back to the base
			// list handling.
			Boolean isComplexMatrix = list.IsComplexMatrix((Complex z) => { return true; });
			if (isComplexMatrix &&
				!scalar.ComplexPayload.IsNaN())
			{
				matrixPower = list.MatrixPower(scalar);
			}

			if (matrixPower == null)
			{
				base.Flz(list, scalar);
			}
			else
			{
				this._Result = matrixPower;
			}
		}

		/// <summary>
		/// Continuity is given for two inputs only: the base is continuous, the exponent may not
		/// be, and any other index throws.
		/// </summary>
		public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
		{
			switch (inputIndex)
			{
				case 0:
					return ContinuityType.Continuous;
				case 1:
					return ContinuityType.MaybeNotContinuous;
				default:
					throw new BreakingException();
			}
		}

		public override IWrapper PartialDerivativeInternal(Int32 argIndex, ListWrapper wrappedArgs)
		{
			// With exactly two arguments, d/dx of x^y is y·x^(y−1) and d/dy is x^y·ln x. Other
			// argument counts or indexes are left to the base class.
			if (wrappedArgs.Count == 2)
			{
				IWrapper x = wrappedArgs[0];
				IWrapper y = wrappedArgs[1];

				switch (argIndex)
				{
					case 0:
						return FunctionWrappers.Product(y, FunctionWrappers.Power(x, FunctionWrappers.Minus(y, Wrappers.One)));
					case 1:
						return FunctionWrappers.Product(FunctionWrappers.FromFunctionAndArgs(new Power(), x, y),
														FunctionWrappers.FromFunctionAndArgs(new Ln(),x));
					default:
						break;
				}
			}

			return base.PartialDerivativeInternal(argIndex, wrappedArgs);
		}

		public override string GetVerb()
		{
			return "raise";
		}

		public override string GetConjunction()
		{
			return "to";
		}

		public String GetOperatorName()
		{
			return "^";
		}
	}

	internal class RadToDeg : UnwrappingFunction
	{
		override protected void Fx(Double x)
		{
			Double output = FunctionImplementations.radToDeg(x);

			this._SetResult(output);
		}

		public override String FunctionName { get { return "radians to degrees"; } }
		override public String GetParserName() { return "RadToDeg"; }

		public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
		{
			return ContinuityType.Continuous;
		}
	}

	/// <summary>
	/// Marked as maybe not continuous, in line with every other non-smooth function here.
	/// </summary>
	internal class Rand : UnwrappingFunction
	{
		override protected void Fx(Double x)
		{
            Double output = FunctionImplementations.rand(x);

			this._SetResult(output);
		}

		public override String FunctionName { get { return "random integer"; } }
		override public String GetParserName() { return "Rand"; }

		public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
		{
			return ContinuityType.MaybeNotContinuous;
		}
    }

	internal class Re : UnwrappingFunction
	{
		override protected void Fx(Double x)
		{
			this._SetResult(x);
		}

		/// <summary>
		/// A NaN complex value yields a real NaN instead of its real component.
		/// </summary>
		override protected void Fz(Complex z)
		{
			if (z.IsNaN())
			{
				this._SetResult(Double.NaN);
			}
			else
			{
				Double output = z.Real;
				this._SetResult(output);
			}
		}

		public override String FunctionName { get { return "real part"; } }
		override public String GetParserName() { return "Re"; }

		public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
		{
			return ContinuityType.Continuous;
		}
	}

	/// <summary>
	/// Integers pass through unchanged, fractions round to the closest whole number, and doubles
	/// are rounded and then stored as a BigInteger, so every path gives an integer result.
	/// </summary>
	internal class Round : UnwrappingFunction
	{
		override protected void FBig(BigInteger big)
		{
			BigInteger result = big;

			this._SetResult(result);
		}

		override protected void Ff(Fraction<BigIntegerWrapper> f)
		{
			BigIntegerWrapper result = f.WholeRoundClosest();

			this._SetResultWrapper(result);
		}

		override protected void Fx(Double x)
		{
			Double output = FunctionImplementations.round(x);
			BigInteger result = new BigInteger(output);

			this._SetResult(result);
		}

		public override String FunctionName { get { return "round"; } }
		override public String GetParserName() { return "Round"; }

		public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
		{
			return ContinuityType.MaybeNotContinuous;
		}
	}

	internal class RoundDown : UnwrappingFunction
	{
		override protected void FBig(BigInteger big)
		{
			BigInteger result = big;

			this._SetResult(result);
		}

		override protected void Ff(Fraction<BigIntegerWrapper> f)
		{
			IWrapper result = f.WholeRoundDown();

			this._SetResultWrapper(result);
		}

		/// <summary>
		/// Unlike Round and RoundUp, the double path keeps its result as a Double and does not
		/// convert it to BigInteger.
		/// </summary>
		override protected void Fx(Double x)
		{
			Double result = FunctionImplementations.roundDown(x);

			this._SetResult(result);
		}

		public override String FunctionName { get { return "round down"; } }
		override public String GetParserName() { return "RoundDown"; }

		public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
		{
			return ContinuityType.MaybeNotContinuous;
		}
	}

	internal class RoundUp : UnwrappingFunction
	{
		override protected void Fx(Double x)
		{
			Double output = FunctionImplementations.roundUp(x);
			BigInteger result = new BigInteger(output);

			this._SetResult(result);
		}

		/// <summary>
		/// For a fraction, a zero remainder or a negative value returns the part rounded toward
		/// zero; otherwise one is added to the part rounded toward zero.
		/// </summary>
		override protected void Ff(Fraction<BigIntegerWrapper> f)
		{
			BigIntegerWrapper remainder = f.GetRemainder();
			BigIntegerWrapper wholeRounded = f.GetWholeRoundTowardsZero();

			if (remainder.IsZero())
			{
				this._SetResult(wholeRounded.GetPayload());
			}
			else if (f.Numerator.GetPayload().Sign * f.Denominator.GetPayload().Sign < 0)
			{
				this._SetResult(wholeRounded.GetPayload());
			}
			else
			{
				this._SetResult(1 + wholeRounded.GetPayload());
            }
        }

        override protected void FBig(BigInteger big)
        {
			BigInteger result = big;
			this._SetResult(result);
        }

		public override String FunctionName { get { return "round up"; } }
		override public String GetParserName() { return "RoundUp"; }

		public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
		{
			return ContinuityType.MaybeNotContinuous;
		}
	}

	internal class QRFactorization : UnwrappingFunction
	{
		public override String FunctionName { get { return "QR factorization"; } }
		public override String GetParserName() { return "QrFactorization"; }

		/// <summary>
		/// Converts the list to a complex Math.NET matrix. If the conversion returns null, the
		/// function reports an invalid matrix error. Otherwise it factors the matrix by
		/// Gram–Schmidt, rounds Q and R against the original matrix, and returns them as a
		/// HeldProduct in the order Q then R.
		/// </summary>
		override protected void Fl(ListWrapper list)
		{
			Matrix<Complex> matrix = list.ToMathNetComplexMatrix(true);

			if (matrix == null)
			{
				this._SetInvalidMatrixError(list);
			}
			else
			{
				GramSchmidt<Complex> gs = matrix.GramSchmidt();
				var qMat = gs.Q;
				var rMat = gs.R;

				var resultUnrounded = new List<Matrix<Complex>>() { qMat, rMat };

				var resultRounded = resultUnrounded.TryRoundErrors(matrix);

				FunctionWrapper resultWrapper = Wrappers.HeldProduct(resultRounded);
				this._SetResultWrapper(resultWrapper);
			}
		}

		public override int MinimumNumberOfArguments { get { return 1; } }
	}

	internal class RowReduce : UnwrappingFunction
	{
		public RowReduce()
		{
		}

		public override string FunctionName { get { return "Row Reduce"; } }

        public override string GetParserName() { return "RowReduce"; }

		public override int MinimumNumberOfArguments { get { return 1; } }

		/// <summary>
		/// Runs the complete reduction, converts each matrix it returns into a list, and collects
		/// them in their original order inside one outer list.
		/// </summary>
		override protected void Fl(ListWrapper list)
		{
			var matrix = list.ToMathNetComplexMatrix(true);

			if (matrix == null)
			{
				this._SetInvalidMatrixError(list);
			}
			else
			{
				var rrResult = RowReduction.RRComplete(matrix);
				var resultListWrapper = new ListWrapper();

				foreach (var mat in rrResult)
				{
					var listWrapper = mat.ToListWrapper();
					resultListWrapper.Add(listWrapper);
				}

                this._SetResultWrapper(resultListWrapper);
            }
		}
	}

	internal class RrStep : UnwrappingFunction
	{
		public RrStep()
		{
		}

		public override string FunctionName { get { return "Row reduction step"; } }

		public override string GetParserName() { return "RrStep"; }

		public override int MinimumNumberOfArguments { get { return 1; } }

		override protected void Fl(ListWrapper list)
		{
			var matrix = list.ToMathNetComplexMatrix(true);

			if (matrix == null)
			{
				this._SetInvalidMatrixError(list);
			}
			else
			{
				// Performs one reduction step and gives back the operation matrix through the out
				// parameter. A non-null operation is returned as a HeldProduct of the operation
				// followed by the stepped matrix.
				var rrResult = RowReduction.RRStep(matrix, out Matrix<Complex> operation);

				if (operation != null)
				{
					IWrapper resultWrapper = Wrappers.HeldProduct(new List<Matrix<Complex>>() { operation, rrResult });

					this._SetResultWrapper(resultWrapper);
				}
				else
				{
					// A null operation means no step was applied, so the result is a clone of the
					// input list rather than the same object.
					IWrapper resultWrapper = list.CloneIWrapper();

					this._SetResultWrapper(resultWrapper);
				}
			}
		}
	}
}

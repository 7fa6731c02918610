/*
 * Defines the calculator's cosine, cotangent and cosecant and their hyperbolic counterparts. Real
 * input goes through Fx, where the circular functions let TrigFunctionRadiansOrDegrees choose
 * between a radian and a degree implementation. Non-real complex input goes through Fz, where the
 * circular functions first convert the angle with SettingsToRad. Each class builds its symbolic
 * derivative as a wrapper tree from the other functions here, obtained through FunctionLookups, so
 * the classes refer to one another. Each also reports a parser name and whether it can be
 * discontinuous.
 */
using System;

using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Functions
{
	internal class Cos : TrigFunction
	{
		/// <summary>
		/// Installs the given window model before evaluating, so the radians-or-degrees choice
		/// below reads that model. Fx does the same computation without setting a model.
		/// </summary>
		public Double GetCos(Double angle, IGetWindowModel getModel)
		{
			SetWindowModel(getModel);
			Func<Double, Double> radians = FunctionImplementations.CosRadians;
			Func<Double, Double> degrees = FunctionImplementations.CosDegrees;
			var result = TrigFunctionRadiansOrDegrees(angle, radians, degrees);
			return result;
		}

		/// <summary>
		/// d/dx cos(u) = −sin(u), built as the negation of sin applied to the same argument
		/// wrapper.
		/// </summary>
		public override IWrapper Derivative(IWrapper arg)
		{
			var sine = FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Sin(), arg);
			var negativeSine = FunctionWrappers.Negate(sine);
			return negativeSine;
		}

		protected override void Fx(Double x)
		{
			Func<Double, Double> radians = FunctionImplementations.CosRadians;
			Func<Double, Double> degrees = FunctionImplementations.CosDegrees;
			var result = TrigFunctionRadiansOrDegrees(x, radians, degrees);
			_SetResult(result);
		}

		protected override void Fz(Complex z)
		{
			// Real values belong on the Fx path. If one arrives here, the debug breakpoint flags
			// it and the real-number result is used, so real input never reaches Complex.Cos.
			if (z.IsReal())
			{
				CommonDebug.ShouldNeverHappenBreakpoint();
				Fx(z.Real);
				return;
			}
			// The angle mode applies to complex arguments too: SettingsToRad converts the value
			// before Complex.Cos, which works in radians.
			Complex radZ = SettingsToRad(z);
			Complex cos = Complex.Cos(radZ);
			_SetResult(cos);
		}

		/// <summary>
		/// The result keeps as many significant figures as the input, adjusted by the angle mode.
		/// valueExp + 1 − xExp counts the digits from the input's leading digit down to its last
		/// significant one. For a leading digit at 10^1, a last significant digit at 10^−1 and
		/// delta 0, this gives 1 + 1 + 0 − (−1) = 3.
		/// </summary>
		protected override Int32 GetNSigFigsForResult(SigFigDouble x, Double output)
		{
			Int32 xExp = x.GetExponentOfLastSignificantDigit();
			Int32 valueExp = x.Value.OrderOfMagnitude(10);
			Int32 delta = GetAngleMode().GetDeltaSigFigs();
			Int32 nSigFigs = valueExp + 1 + delta - xExp;
			return nSigFigs;
		}

		public override String FunctionName => "cosine";

		public override String GetParserName()
		{
			return "cos";
		}

		/// <summary>
		/// Cosine has no poles, so it is reported continuous for every input position.
		/// </summary>
		public override ContinuityType AlwaysContinuous(Int32 inputIndex, Int32 totalInputs)
		{
			return ContinuityType.Continuous;
		}
		public override Boolean ContainsTrig()
		{
			return true;
		}
	}
	internal class Cot : TrigFunction
	{
		protected override void Fx(Double x)
		{
			Func<Double, Double> radians = FunctionImplementations.CotRadians;
			Func<Double, Double> degrees = FunctionImplementations.CotDegrees;
			var result = TrigFunctionRadiansOrDegrees(x, radians, degrees);
			_SetResult(result);
		}

		protected override void Fz(Complex z)
		{
			if (z.IsReal())
			{
				CommonDebug.ShouldNeverHappenBreakpoint();
				Fx(z.Real);
				return;
			}
			Complex radZ = SettingsToRad(z);
			// cot z is computed as tan(π/2 − z) on the radian-converted argument instead of as a
			// reciprocal of tan.
			Complex cot = Complex.Tan(Math.PI / 2 - radZ);
			_SetResult(cot);
		}
		public override String FunctionName => "cotangent";

		public override String GetParserName()
		{
			return "cot";
		}

		/// <summary>
		/// Cotangent has poles where sine is zero, so continuity cannot be promised.
		/// </summary>
		public override ContinuityType AlwaysContinuous(Int32 inputIndex, Int32 totalInputs)
		{
			return ContinuityType.MaybeNotContinuous;
		}

		/// <summary>
		/// d/dx cot(u) = −csc²(u).
		/// </summary>
		public override IWrapper Derivative(IWrapper arg)
		{
			var cosecant = FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Csc(), arg);
			var csc2 = FunctionWrappers.Square(cosecant);
			var negativeCsc2 = FunctionWrappers.Negate(csc2);
			return negativeCsc2;
		}

		public override Boolean ContainsTrig()
		{
			return true;
		}
	}
	internal class Csc : TrigFunction
	{
		protected override void Fx(Double x)
		{
			Func<Double, Double> radians = FunctionImplementations.CscRadians;
			Func<Double, Double> degrees = FunctionImplementations.CosecantDegrees;
			var result = TrigFunctionRadiansOrDegrees(x, radians, degrees);
			_SetResult(result);
		}

		protected override void Fz(Complex z)
		{
			if (z.IsReal())
			{
				CommonDebug.ShouldNeverHappenBreakpoint();
				Fx(z.Real);
				return;
			}
			// csc z = 1/sin z, evaluated on the radian-converted argument.
			Complex z0 = Complex.Sin(SettingsToRad(z));
			Complex csc = (Complex)1 / z0;
			_SetResult(csc);
		}
		public override String FunctionName => "cosecant";

		public override String GetParserName()
		{
			return "csc";
		}

		/// <summary>
		/// Cosecant has poles where sine is zero, so it may be discontinuous.
		/// </summary>
		public override ContinuityType AlwaysContinuous(Int32 inputIndex, Int32 totalInputs)
		{
			return ContinuityType.MaybeNotContinuous;
		}

		/// <summary>
		/// d/dx csc(u) = −csc(u)·cot(u), built as the negated product of the two wrappers over the
		/// same argument.
		/// </summary>
		public override IWrapper Derivative(IWrapper arg)
		{
			var cotangent = FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Cot(), arg);
			var cosecant = FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Csc(), arg);
			var cscCot = FunctionWrappers.Product(cotangent, cosecant);
			var negativeCscCot = FunctionWrappers.Negate(cscCot);
			return negativeCscCot;
		}

		public override Boolean ContainsTrig()
		{
			return true;
		}
	}
	/// <summary>
	/// Hyperbolic functions take no angle, so neither path consults the angle mode, and Fz has no
	/// redirect for real input.
	/// </summary>
	internal class Cosh : UnwrappingFunction
	{
		protected override void Fx(Double x)
		{
			Double result = FunctionImplementations.cosh(x);
			_SetResult(result);
		}

		protected override void Fz(Complex z)
		{
			Complex cosh = Complex.Cosh(z);
			_SetResult(cosh);
		}
		public override String FunctionName => "hyperbolic cosine";

		public override String GetParserName()
		{
			return "cosh";
		}
		public override ContinuityType AlwaysContinuous(Int32 inputIndex, Int32 totalInputs)
		{
			return ContinuityType.Continuous;
		}

		/// <summary>
		/// d/dx cosh(u) = sinh(u).
		/// </summary>
		public override IWrapper Derivative(IWrapper arg)
		{
			var derivative = FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Sinh(), arg);
			return derivative;
		}
	}
	internal class Coth : UnwrappingFunction
	{
		protected override void Fx(Double x)
		{
			Double result = FunctionImplementations.coth(x);
			_SetResult(result);
		}

		protected override void Fz(Complex z)
		{
			// coth z = 1/tanh z.
			Complex tanZ = Complex.Tanh(z);
			Complex coth = (Complex)1 / tanZ;
			_SetResult(coth);
		}

		public override String GetParserName()
		{
			return "coth";
		}

		public override String FunctionName => "hyperbolic cotangent";

		/// <summary>
		/// Coth supplies its derivative through the partial-derivative hook and uses only the first
		/// wrapped argument: d/dx coth(u) = −csch²(u).
		/// </summary>
		public override IWrapper PartialDerivativeInternal(Int32 argIndex, ListWrapper wrappedArgs)
		{
			var arg = wrappedArgs[0];
			var cschWrapper = FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Csch(), arg);
			var csch2 = FunctionWrappers.Square(cschWrapper);
			var negativeCsch2 = FunctionWrappers.Negate(csch2);
			return negativeCsch2;
		}
	}
	internal class Csch : UnwrappingFunction
	{
		protected override void Fx(Double x)
		{
			Double result = FunctionImplementations.csch(x);
			_SetResult(result);
		}

		protected override void Fz(Complex z)
		{
			// csch z = 1/sinh z.
			Complex sinhZ = Complex.Sinh(z);
			Complex csch = (Complex)1 / sinhZ;
			_SetResult(csch);
		}

		public override String GetParserName()
		{
			return "csch";
		}

		public override String FunctionName => "hyperbolic cosecant";

		/// <summary>
		/// d/dx csch(u) = −coth(u)·csch(u).
		/// </summary>
		public override IWrapper Derivative(IWrapper arg)
		{
			var coth = FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Coth(), arg);
			var csch = FunctionWrappers.FromFunctionAndArgs(FunctionLookups.Csch(), arg);
			var cothCsch = FunctionWrappers.Product(coth, csch);
			var negativeCothCsch = FunctionWrappers.Negate(cothCsch);
			return negativeCothCsch;
		}
	}
}

/*
 * Computes the absolute value for each numeric payload kind. Values of other kinds are left to the
 * base class. Abs is continuous in every input, and its derivative is abs(x)/x.
 */
using System;
using System.Linq;
using System.Numerics;

using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths.Numbers;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
	internal class Abs : UnwrappingFunction
	{
		protected override void FBig(BigInteger big)
		{
			_SetResult(BigInteger.Abs(big));
		}

		protected override void Ff(Fraction<BigIntegerWrapper> f)
		{
			_SetResult(f.AbsoluteValue());
		}

		protected override void Fx(double x)
		{
			double abs = Math.Abs(x);
			_SetResult(abs);
		}

		protected override void Fz(Complex z)
		{
			// Complex.Abs returns the magnitude as a double, so the result is a real double
			// wrapper. For example, 3+4i gives 5.
			var result = Complex.Abs(z);
			_SetResult(result);
		}

		public override string FunctionName => "absolute value";
		public override string GetParserName()
		{
			return "abs";
		}

		public override ContinuityType AlwaysContinuous(int inputIndex, int totalInputs)
		{
			return ContinuityType.Continuous;
		}

		public override IWrapper PartialDerivativeInternal(int argIndex, Expressions.TreeTokens.ListWrapper wrappedArgs)
		{
			// With one argument the derivative is built symbolically as abs(x)/x, which is 1 or -1
			// depending on sign. Any other argument count falls through to the error block below.
			if (wrappedArgs.Count() == 1)
			{
				return FunctionWrappers.Divide(FunctionWrappers.FromFunctionAndArgs(
					FunctionLookups.Abs(), wrappedArgs[0]), wrappedArgs[0]);
			}
			{
				return Expressions.TreeTokens.Wrappers.Error($"Don't know the derivative of {FunctionName}");
			}
		}
	}
}

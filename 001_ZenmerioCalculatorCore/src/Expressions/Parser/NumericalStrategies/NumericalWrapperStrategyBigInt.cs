/*
 * Parses text into a big-integer wrapper through Wrappers.BigInteger and reports its encoding as
 * "BigInt".
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser.NumericalStrategies
{
	using Zenmerio.Calculator.Core.Expressions.TreeTokens;

	using Zenmerio.Common;

	using System.Numerics;

	internal class NumericalWrapperStrategyBigInt : NumericalWrapperStrategy
	{
		public override IWrapper Parse(string text)
        {
            var bigInt = Wrappers.BigInteger(text);
            return bigInt;
		}

		public override string GetEncoding()
		{
			return ("BigInt");
		}
	}
}

/*
 * Parses text as a real or complex number through the ParseRealOrComplex extension and reports its
 * encoding as "DoubleAndComplex".
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser.NumericalStrategies
{
	using Zenmerio.Calculator.Core.Expressions.TreeTokens;
	internal class NumericalWrapperStrategyDoubleAndComplex : NumericalWrapperStrategy
	{
		public override IWrapper Parse(string text)
        {
            return text.ParseRealOrComplex();
		}

		public override string GetEncoding()
		{
			return ("DoubleAndComplex");
		}
	}
}

/*
 * Turns a decimal, optionally followed by an "E-" exponent, into an exact value. Commas are
 * dropped, the digits are read as one integer, and the number of fractional places becomes a
 * power-of-ten divisor. The result is null when the text has no dot, has more than one dot, or
 * does not parse as an integer once the dot is removed.
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser.NumericalStrategies
{
	using Zenmerio.Calculator.Core.Expressions.TreeTokens;

	using Zenmerio.Common;

	//ReSharper disable RedundantStringFormatCall

	using System.Linq;
	using System.Numerics;

	internal class NumericalWrapperStrategyDecimalToBigFractionOnly : NumericalWrapperStrategy
	{
		public object BigInt { get; private set; }

		public override string GetEncoding()
		{
			return ("DecimalToBigFractionOnly");
		}

		public override IWrapper Parse(string text)
        {
			var noCommas = text.Replace(",", "");

			IWrapper tw = null;

			var firstDotIndex = noCommas.IndexOfInvariant(".");
			if (firstDotIndex != -1 
				&& noCommas.LastIndexOf(".", System.StringComparison.Ordinal) == firstDotIndex)
			{
                var chars = noCommas.ToCharArray();
                var length = chars.Count();

				int index = firstDotIndex + 1;
                while (index < length && chars[index].IsDigit())
                {
                    ++index;
                }

                // Holds the negative count of fraction digits: for "1.25" the dot is at 1 and
                // index stops at 4, so 1 + 1 - 4 = -2.
                var numDigitsOnTheRightAfterTheDecimalPoint = firstDotIndex + 1 - index;
				if (index < length)
				{
					var dotDigitsE = noCommas.Substring(index);

					// Only an uppercase "E-" followed by nothing but digits is folded into the
					// scale. For "1.5E-3" the scale becomes -1 - 3 = -4 and the text is cut to
					// "1.5"; any other suffix stays in the text.
					if (dotDigitsE.StartsWithInvariant("E-"))
					{
						var digitsAfterExponent = dotDigitsE.Substring(2);

						int eTen;
                        var numeralsAfterE = digitsAfterExponent.ToCharArray();
						if(numeralsAfterE.All(c => c.IsDigit()) && int.TryParse(digitsAfterExponent, out eTen))
						{
                            numDigitsOnTheRightAfterTheDecimalPoint -= eTen;
							noCommas = noCommas.Substring(0, index);
                        }
					}
				}

				noCommas = noCommas.Replace(".", "");

				BigInteger n;
				if (BigInteger.TryParse(noCommas, out n))
				{
					// "1.5E-3" becomes 15 / 10^4, which simplifies to 3/2000. "12." has scale 0
					// and yields a plain integer.
					if (numDigitsOnTheRightAfterTheDecimalPoint < 0)
					{
                        var noCommasWrapper = Wrappers.BigInteger(n);
                        var dividerWrapper = Wrappers.BigPower(10, -numDigitsOnTheRightAfterTheDecimalPoint);
                        var testFraction = Wrappers.BigFraction(noCommasWrapper, dividerWrapper, null);
                        var simplified = testFraction.ToSimple(false);

                        tw = simplified;
					}
					else
					{
                        var asWrapper = Wrappers.BigInteger(n);

                        tw = asWrapper;
					}
				}
			}

			return tw;
        }
	}
}

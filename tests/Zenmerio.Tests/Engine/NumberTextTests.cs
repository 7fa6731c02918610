/*
 * Checks number texts against their readers: lossless doubles and complex text parse back to their
 * values, the Complex(re, im) form lexes as one token, verbatim strings lex back to their text,
 * and menu insert lists split and decode.
 */
using System.Linq;
using System.Numerics;
using Antlr;
using Antlr4.Runtime;
using Xunit;
using Zenmerio.Common;

namespace Zenmerio.Tests.Engine {
	public class NumberTextTests {
		[Theory]
		[InlineData(0.1)]
		[InlineData(-1e-300)]
		[InlineData(6.67408e-11)]
		[InlineData(double.NaN)]
		[InlineData(double.NegativeInfinity)]
		public void LosslessTextParsesBackToTheSameDouble(double value) {
			Assert.Equal(value, value.ToStringLossless().TryParse());
		}

		[Fact]
		public void ComplexEncodingOfComplexWrapperIsOneLexerToken() {
			// ComplexWrapper writes $"Complex({re.ToStringLossless()}, {im.ToStringLossless()})".
			var z = new Complex(-2.5e-20, double.PositiveInfinity);
			// An infinite imaginary part and a tiny negative real part put a sign, an exponent and
			// Infinity inside the one token.
			var written = $"Complex({z.Real.ToStringLossless()}, {z.Imaginary.ToStringLossless()})";
			var tokens = new StringReaderLexer(new AntlrInputStream(written)).GetAllTokens();
			Assert.Single(tokens);
			Assert.Equal(StringReaderParser.COMPLEXNUMBER, tokens[0].Type);
		}

		[Theory]
		[InlineData("1+2i", 1, 2)]
		[InlineData("-3.5E-2-4i", -0.035, -4)]
		[InlineData("i", 0, 1)]
		[InlineData("-i", 0, -1)]
		[InlineData("7", 7, 0)]
		public void ComplexTextReadsBothParts(string text, double re, double im) {
			Assert.Equal(new Complex(re, im), ComplexAdditions.TryParse(text));
		}

		[Fact]
		public void NaNEncodingAsksForASpaceBeforeANameButDigitsDoNot() {
			Assert.Equal(1, double.NaN.WantsSpaceAfterEncoding());
			Assert.Equal(0, 1e20.WantsSpaceAfterEncoding());
		}

		[Fact]
		public void VerbatimStringWrittenWithEscapedQuotesLexesBackToTheText() {
			var text = "say \"hi\" {now}";
			// The escaped quotes keep the quote group open until the final quote, and
			// UnescapeQuotesIf with true turns the content token back into the text.
			var written = "@\"" + StringAdditions.EscapeQuotes(text) + "\"";
			var content = new StringReaderLexer(new AntlrInputStream(written)).GetAllTokens()
				.Single(t => t.Type == StringReaderParser.QUOTEGROUPCONTENT).Text;
			Assert.Equal(text, StringAdditions.UnescapeQuotesIf(content, true));
		}

		[Fact]
		public void MenuInsertListSplitsAtSpacesAndDecodesThem() {
			var items = "{9.80665@Display=g} {6.6740%208E-11@Display=G} sin(_)".ToHumanFriendlyList();
			// The %20 in the second item decodes to a space only after the split, so that item
			// stays whole.
			Assert.Equal(new[] { "{9.80665@Display=g}", "{6.6740 8E-11@Display=G}", "sin(_)" }, items);
		}

		[Fact]
		public void ImaginaryUnitSquaredIsExactlyMinusOne() {
			Assert.Equal(new Complex(-1, 0), Complex.ImaginaryOne.ComplexPower(new Complex(2, 0)));
			// Zero raised to -1 gives NaN rather than an infinity.
			Assert.True(ComplexAdditions.ComplexPower(Complex.Zero, new Complex(-1, 0)).IsNaN());
		}

		[Theory]
		[InlineData(1.5, -2)]
		[InlineData(0, 1e-300)]
		[InlineData(-3, 0)]
		public void ComplexNumberTextReadsBackTheSameValue(double re, double im) {
			var z = new Complex(re, im);
			Assert.Equal(z, ComplexAdditions.TryParse(z.ToString(true)));
		}
	}
}

using System.Linq;
using System.Text;
using Antlr;
using Antlr4.Runtime;
using Xunit;

namespace Zenmerio.Tests.Engine {
	/// <summary>
	/// The strings here are the forms the project's writers emit: EncodingVisitor (groups with "@"
	/// attributes, @"..." verbatim strings, "..." runs of one-character strings), ComplexWrapper's
	/// Complex(re, im), ErrorWrapper's Error("..."), FunctionWrapper's head, and the menus' inserts.
	/// </summary>
	public class StringReaderLexerTests {
		[Theory]
		[InlineData("{Robin@font=big,color=pink2,age=34}")]
		[InlineData("{299792458@Display=c} {9.80665@Display=g} {6.6740 8E-11@Display=G}")]
		[InlineData("sin(_) nroot(3, ) sumY1( , ) d/dx( y'2( e^(x) MatrixA")]
		[InlineData("@\"He said \"\"hi\"\"\" \"ab\" x ≤ 3 <= 2 >= 1 ≥ 0")]
		[InlineData("Complex(1.5, -2E-05) Error(\"bad\") true null Infinity NaN 2i π")]
		[InlineData("{1, 2} {} {x@} {@\"\"@}")]
		public void WriterOutputLexesWholeAndParses(string written) {
			var lexer = new StringReaderLexer(new AntlrInputStream(written));
			var tokens = new CommonTokenStream(lexer);
			tokens.Fill();
			var all = tokens.GetTokens().Where(t => t.Type != TokenConstants.Eof).ToList();
			// Every character belongs to one token, so the texts give back the string.
			Assert.Equal(written, string.Concat(all.Select(t => t.Text)));
			Assert.DoesNotContain(all, t => t.Type == TokenConstants.InvalidType);

			var parser = new StringReaderParser(new CommonTokenStream(new StringReaderLexer(new AntlrInputStream(written)), 0));
			parser.antlrTreeToken();
			Assert.Equal(0, parser.NumberOfSyntaxErrors);
		}

		[Fact]
		public void AttributesAndQuotesLexInTheirModes() {
			var lexer = new StringReaderLexer(new AntlrInputStream("{Robin@font=big} @\"a\"\"b\""));
			var types = lexer.GetAllTokens().Select(t => lexer.Vocabulary.GetSymbolicName(t.Type));
			Assert.Equal(new[] { "LEFTBRACE", "VARIABLE", "AT", "DICTIONARY", "RIGHTBRACEATTRIBUTES", "WS",
				"OPENQUOTEGROUP", "QUOTEGROUPCONTENT", "CLOSEQUOTEGROUP" }, types);
		}

		[Fact]
		public void ComplexNumberIsOneTokenOfTheListenersType() {
			var token = new StringReaderLexer(new AntlrInputStream("Complex(NaN, -Infinity)")).NextToken();
			// CustomStringReaderParseListener reads complex numbers by the type number 33.
			Assert.Equal(33, token.Type);
			Assert.Equal(StringReaderParser.COMPLEXNUMBER, token.Type);
		}
	}
}

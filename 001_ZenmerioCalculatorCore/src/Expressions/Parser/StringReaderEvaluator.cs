/*
 * Runs a fixed sample string through the StringReaderLexer, attaches an error listener to it, and
 * fills the token stream between incrementing and decrementing the debug break count.
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser
{
	using Antlr;
	using Zenmerio.Common.Debugging;
	using System.Collections.Generic;

	public static class StringReaderEvaluator
	{
		public static void TestStringReader()
		{
			var stream = new Antlr4.Runtime.AntlrInputStream("{Robin@font=big,color=pink2,age=34}");
			var lexer = new StringReaderLexer(stream);
			var errorListener = new GenericLexerListener(new List<string>(), 1);
			lexer.AddErrorListener(errorListener);
			var tokens = new Antlr4.Runtime.CommonTokenStream(lexer);
			CommonDebug.IncrementBreakCount();
			tokens.Fill();
			CommonDebug.DecrementBreakCount();
		}
	}
}

/*
 * Turns a string into a flat list of calculator tree tokens. It lexes the string with
 * StringReaderLexer, parses it with StringReaderParser, and lets a CustomStringReaderParseListener
 * collect tokens as the parser reaches terminals. Lexer and parser errors go into the caller's
 * errorMessages list, tagged with lineNumber, instead of ANTLR's default console listeners.
 * ParsedFileString is the entry point and builds the lexed stream first, then the parser on top of
 * it.
 */
using System.Collections.Generic;
using Antlr;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    internal static class CommonTokenStreamAdditions {
        /// <summary>
        /// A null errorMessages is replaced by a fresh local list, so lexer errors are then kept
        /// only inside this call.
        /// </summary>
        public static CommonTokenStream LexedFileString(string fileString, List<string> errorMessages = null, int lineNumber = -1) {
            if (errorMessages == null) {
                errorMessages = new List<string>();
            }
            StringReaderLexer lexer = new StringReaderLexer(new AntlrInputStream(fileString));
            // Drops the default listeners so lexer errors reach only the GenericLexerListener
            // added next.
            lexer.RemoveErrorListeners();
            GenericLexerListener listener = new GenericLexerListener(errorMessages, lineNumber);
            lexer.AddErrorListener(listener);
            // Channel 0 is ANTLR's default channel, so the stream hands the parser only tokens on
            // that channel.
            return new CommonTokenStream(lexer, 0);
        }

        private static StringReaderParser PrepareStringReaderParser(CommonTokenStream lexedStream, List<string> errorMessages, int lineNumber) {
            StringReaderParser parser = new StringReaderParser(lexedStream);
            parser.RemoveErrorListeners();
            // Removes any existing parse listeners so the caller's listener is the only one that
            // receives tree events.
            parser.RemoveParseListeners();
            StringReaderErrorListener listener = new StringReaderErrorListener(errorMessages, lineNumber);
            parser.AddErrorListener(listener);
            return parser;
        }

        public static IEnumerable<ITreeToken> ParsedFileString(this string fileString, List<string> errorMessages = null, bool recordDebugOperation = true, int lineNumber = -1) {
            // The debug record is skipped for null or blank input, as well as when the caller
            // turns it off.
            if (recordDebugOperation && fileString != null && fileString.Trim() != "") {
                CommonDebug.RecordOperation("Parsing", fileString);
            }
            List<ITreeToken> tokens = new List<ITreeToken>();
            // Null or whitespace-only input returns an empty list without lexing or parsing.
            if (!string.IsNullOrWhiteSpace(fileString)) {
                CommonTokenStream lexed = LexedFileString(fileString, errorMessages, lineNumber);
                if (lexed != null) {
                    StringReaderParser parser = PrepareStringReaderParser(lexed, errorMessages, lineNumber);
                    IParseTreeListener listener = new CustomStringReaderParseListener(tokens);
                    parser.AddParseListener(listener);
                    // The returned parse tree is thrown away; the tokens are gathered as a side
                    // effect of the listener firing during this rule's parse.
                    CommonDebug.Ignore(parser.antlrTreeToken());
                }
            }
            // The listener has filled this list in place while the parse ran.
            return tokens;
        }
    }
}

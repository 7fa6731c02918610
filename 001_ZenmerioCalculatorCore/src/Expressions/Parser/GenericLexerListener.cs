/*
 * Collects lexer syntax errors as text instead of throwing. Each error appends the ANTLR message,
 * followed by this listener's LineNumber and the character position, to a list the caller supplies
 * and keeps.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using System.Collections.Generic;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    internal class GenericLexerListener : IAntlrErrorListener<int>
    {
        public int LineNumber { get; set; }

        public void SyntaxError(IRecognizer recognizer, int offendingSymbol, int line, int charPositionInLine, string msg, RecognitionException e)
        {
            char offendingSymbolAsChar = (char)offendingSymbol;
            CommonDebug.Ignore(offendingSymbolAsChar);
            int ln = LineNumber;
            // With LineNumber 3 and position 5 the entry ends in " LineNumber: 3 Position: 5" plus
            // a newline. ErrorMessages must be non-null by this point.
            string errorMessage = msg + " LineNumber: " + ln + " Position: " + charPositionInLine + "\n";
            ErrorMessages.Add(errorMessage);
        }

        public List<string> ErrorMessages { get; set; }

        public GenericLexerListener(List<string> errorMessages, int lineNumber)
        {
            ErrorMessages = errorMessages;
            LineNumber = lineNumber;
        }
    }
}

/*
 * Records parser syntax errors into a list the caller supplies rather than throwing. It can tag
 * each message with an input-file line number held on the listener.
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    using System.Collections.Generic;
    using Antlr4.Runtime;

    internal class StringReaderErrorListener : BaseErrorListener, IAntlrErrorListener<IToken>
    {
        public List<string> ErrorMessages { get; set; }
        public int LineNumber { get; set; }

        public StringReaderErrorListener(List<string> errorMessages, int lineNumber = -1)
        {
            ErrorMessages = errorMessages;
            LineNumber = lineNumber;
        }

        public override void SyntaxError(IRecognizer recognizer, IToken offendingSymbol, int line, int charPositionInLine, string msg, RecognitionException e)
        {
            var em = ErrorMessages;
            // A null list means errors are dropped without being recorded.
            if (em != null)
            {
                int num = LineNumber;
                // The default of -1 adds no suffix. LineNumber 7 appends " input file line: 7" to
                // the ANTLR message.
                if (num > -1)
                {
                    msg = msg + " input file line: " + num;
                }
                em.Add(msg);
            }
        }
    }
}

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    using System;
    using Antlr4.Runtime;
    using Zenmerio.Common.Debugging;

    /// <summary>
    /// Shared <see cref="IAntlrErrorListener{Symbol}"/> instances used for parse errors.
    /// </summary>
    internal static class ParserListeners
    {
        /// <summary>
        /// Shared by all callers. This is possible because the listener holds no state.
        /// </summary>
        public static CalculatorParserErrorListener ParserError { get; } = new CalculatorParserErrorListener();
    }

    /// <summary>
    /// An implementation of <see cref="IAntlrErrorListener{Symbol}"/> that 
    /// will throw a <see cref="CalculatorParserException"/>.
    /// </summary>
    internal class CalculatorParserErrorListener : BaseErrorListener
    {
        /// <summary>
        /// The ANTLR message and position are discarded; every syntax error becomes the generic
        /// "Parse error!" exception.
        /// </summary>
        public override void SyntaxError(IRecognizer recognizer, IToken offendingSymbol, int line, int charPositionInLine, string msg, RecognitionException e)
        {
            throw new CalculatorParserException();
        }
    }

    /// <summary>
    /// An exception raised when the expression cannot be lexed or parsed.
    /// </summary>
    internal class CalculatorParserException : Exception
    {
        public CalculatorParserException() : this("Parse error!")
        {
            CommonDebug.Ignore();
        }

        public CalculatorParserException(string message) : base(message)
        {
        }

        public CalculatorParserException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

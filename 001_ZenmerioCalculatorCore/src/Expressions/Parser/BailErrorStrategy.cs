/*
 * Makes the ANTLR parser stop at the first syntax error. Both recovery hooks throw
 * CalculatorParserException, and Sync is emptied so no tokens are skipped first.
 */
using Antlr4.Runtime;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    internal class BailErrorStrategy : DefaultErrorStrategy
    {
        public override void Recover(Antlr4.Runtime.Parser recognizer, RecognitionException e)
        {
            throw new CalculatorParserException(e.Message, e);
        }

        public override IToken RecoverInline(Antlr4.Runtime.Parser recognizer)
        {
            throw new CalculatorParserException("Error!", new InputMismatchException(recognizer));
        }
        
        public override void Sync(Antlr4.Runtime.Parser recognizer)
        {
        }
    }
}

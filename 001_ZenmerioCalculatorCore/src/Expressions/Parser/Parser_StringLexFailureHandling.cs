/*
 * Abstract policy that maps a TokenExpression to a ParseOutcome after string lexing, with two
 * shared instances, ParseError and Ignore, built from the StringLexFailure variants.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    public abstract class StringLexFailureHandling {
        protected StringLexFailureHandling() {
        }

        public abstract ParseOutcome CheckForStringLexFailure(TokenExpression te);
    }

    internal class StringLexFailureHandlings {
        public StringLexFailureHandlings() {
        }

        public static StringLexFailureHandling ParseError { get; } = new StringLexFailure.ParseError();

        public static StringLexFailureHandling Ignore = new StringLexFailure.Ignore();
    }
}

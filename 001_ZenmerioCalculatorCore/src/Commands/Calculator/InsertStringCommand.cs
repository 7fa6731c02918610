/*
 * Inserts fixed text at the cursor by wrapping it in a StringWrapper token for the base insert
 * command.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    internal class InsertStringCommand : InsertTokenCommand
    {
        public InsertStringCommand(string text)
            : base(new StringWrapper(text, false)) { }
    }
}

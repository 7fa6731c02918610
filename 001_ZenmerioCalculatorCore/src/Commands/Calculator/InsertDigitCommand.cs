/*
 * Command that inserts a new DigitToken built from the given text, through InsertTokenCommand.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;

    public class InsertDigitCommand : InsertTokenCommand
    {
        public InsertDigitCommand(string text) : base(new DigitToken(text))
        {
        }
    }
}

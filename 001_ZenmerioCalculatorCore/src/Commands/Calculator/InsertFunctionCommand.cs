/*
 * Command that inserts a function token, made by CalculatorTokenFactory from the given text,
 * through InsertTokenCommand.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;

    public class InsertFunctionCommand : InsertTokenCommand
    {
        public InsertFunctionCommand(string text) : base(CalculatorTokenFactory.CreateFunctionToken(text))
        {
        }
    }
}

/*
 * Command that inserts a variable token for the given name. CalculatorTokenFactory creates the
 * token and InsertTokenCommand inserts it.
 */
namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;


    public class InsertVariableCommand : InsertTokenCommand
    {
        public InsertVariableCommand(string variableName) :
            base(CalculatorTokenFactory.CreateVariableToken(variableName))
        {
        }
    }
}

/*
 * Builds a token from the symbol text and its value looked up in SymbolTokenValues, then leaves
 * insertion to the inherited token command.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    public class InsertSymbolCommand : InsertTokenCommand
    {
        public InsertSymbolCommand(string symbol)
            : base(new TokenExpression(symbol, SymbolTokenValues.ValueForSymbol(symbol)))
        {
        }
    }
}

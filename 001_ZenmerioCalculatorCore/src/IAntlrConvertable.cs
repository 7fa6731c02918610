/*
 * Contract for objects that produce an ANTLR string and report their tree token type.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core
{
    public interface IAntlrConvertable
    {
        string GetAntlrString();
        TreeTokenType TokenType { get; }
    }
}

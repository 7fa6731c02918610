/*
 * Defines three display types for a function token: Derivative, Root, Other.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core
{
    public enum AntlrFunctionTokenDisplayType
    {
        Derivative, Root, Other
    }
}

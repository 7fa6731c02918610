/*
 * GenerateConstantsList returns null rather than building an InsertionTokenList.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.TokenLists
{
    internal static class TokenLists
    {
        static public InsertionTokenList GenerateConstantsList()
        {
            return null;
        }
    }
}

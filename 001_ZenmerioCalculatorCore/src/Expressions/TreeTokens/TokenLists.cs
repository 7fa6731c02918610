/*
 * Helpers for building token sequences. OperatorEnumerable lazily concatenates several token
 * sequences with an operator token between each neighbouring pair, and WrapInParens brackets a
 * list in place.
 */
using System.Collections.Generic;
using Zenmerio.Common;
using Newtonsoft.Json;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal static class TokenLists
    {
        public static IEnumerable<ITreeToken> OperatorEnumerable(string operatorText, IEnumerable<ITreeToken>[] tokens)
        {
            // Three groups a, b and c with "+" yield a + b + c, with no operator before the first
            // group. An empty array yields nothing.
            bool first = true;
            foreach (var tokenEnum in tokens)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    // A new operator token is created for each separator each time the sequence is
                    // enumerated.
                    yield return CalculatorTokens.CreateOperatorToken(operatorText);
                }
                foreach (var token in tokenEnum)
                {
                    yield return token;
                }
            }
        }

        public static void WrapInParens(this List<ITreeToken> tokens)
        {
            tokens.Insert(0, CalculatorTokens.CreateOpenParenToken());
            tokens.Add(CalculatorTokens.CreateCloseParenToken());
        }
    }
}

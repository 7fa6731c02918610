/*
 * Decides whether a token sequence spells an integer, ignoring a trailing end-of-input marker.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal static class TokenEnumerableAdditions
    {
        /// <summary>
        /// When the last token is EOF, tokens from the first EOF onward are dropped. The result is
        /// then true if exactly one integer token remains or every token is pure decimal digits;
        /// empty gives false. For ["1","2",EOF] the EOF is cut and both digits pass. The flag named
        /// negation holds this result.
        /// </summary>
        public static bool IsInteger(this IEnumerable<ITreeToken> tokens)
        {
            bool negation = false;
            if (tokens != null
                && tokens.LastOrDefault()
                    ?.IsEof() == true)
            {
                tokens = tokens.TakeWhile(tkn => !tkn.IsEof());
            }

            if (tokens.IsNonempty())
            {
                if (tokens.Count() == 1 && tokens.First()
                        .IsInteger())
                {
                    negation = true;
                }

                if (tokens.All(tkn => tkn.IsPureDecimalDigits()))
                {
                    negation = true;
                }
            }

            return negation;
        }
    }
}

/*
 * Parser token for a comparison or equality sign; its token type is derived from its text on every
 * access.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common.Debugging;
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal class RelationToken :TreeTextToken
    {
        public override TreeTokenType TokenType => GetTokenType(Text);

        /// <summary>
        /// Only the text is carried over, and the type is recomputed from it.
        /// </summary>
        public override ITreeToken Clone()
        {
            return new RelationToken(Text);
        }

        /// <summary>
        /// The ASCII and Unicode forms of the inclusive comparisons map alike, so "&lt;=" and "≤"
        /// give the same type. Any other text throws BreakingException, and because TokenType calls
        /// this method, reading TokenType throws too.
        /// </summary>
        public static TreeTokenType GetTokenType(string relationString)
        {
            switch (relationString)
            {
                case "<":
                    return TreeTokenType.LESSTHAN;
                case ">":
                    return TreeTokenType.GREATERTHAN;
                case "<=":
                case "≤":
                    return TreeTokenType.LESSTHANOREQUAL;
                case ">=":
                case "≥":
                    return TreeTokenType.GREATERTHANOREQUAL;
                case "=":
                    return TreeTokenType.EQUALS;
                default:
                    throw new BreakingException();
            }
        }

        /// <summary>
        /// This and EncodingWantsSpaceBefore return the same value, so the encoder treats both
        /// sides of a relation alike.
        /// </summary>
        public override int EncodingWantsSpaceAfter()
        {
            return 10;
        }

        public override int EncodingWantsSpaceBefore()
        {
            return 10;
        }

        public RelationToken(string text) : base(text)
        {
        }
    }
}

/*
 * Classifies token types for comparisons. IsInequality is true only for >, <, >= and <=, and
 * IsRelation is true for those four plus EQUALS.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
	internal static class TreeTokenTypeAdditions
    {
		public static bool IsInequality(this TreeTokenType type)
        {
			switch(type)
			{
				case (TreeTokenType.GREATERTHAN):
				case (TreeTokenType.LESSTHAN):
				case (TreeTokenType.GREATERTHANOREQUAL):
				case (TreeTokenType.LESSTHANOREQUAL):
                    return true;

				default:
					return false;
            }
        }

		public static bool IsRelation(this TreeTokenType type)
        {
            bool isRelation = type.IsInequality();

            // EQUALS is checked only when the type is not an inequality.
            if(!isRelation)
            {
				switch(type)
				{
					case (TreeTokenType.EQUALS):
                        return true;

					default:
                        return false;
				}
            }

            return isRelation;
        }
	}
}

/*
 * Decides whether an expression must have its attributes written under a given handling, looking
 * through chains of single-child expressions.
 */
using System;
using Zenmerio.Common;
using JetBrains.Annotations;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions
{
    internal static class EncodingAttributeHandlingAdditions
    {
        /// <summary>
        /// Checks the node's own attributes first and recurses only when there is exactly one child
        /// and it is a TokenExpression. An unattributed node around one attributed expression
        /// returns true; a node with two children stops at itself.
        /// </summary>
        public static Boolean AttributesRequired(this EncodingAttributeHandling handling, [NotNull] TokenExpression expression)
        {
            var answer = expression.Attributes.AnythingToEncode(handling);
            if (!answer)
            {
                var children = expression.Children;
                if (children.Count == 1)
                {
                    if (children[0] is TokenExpression inner)
                    {
                        if (handling.AttributesRequired(inner))
                        {
                            answer = true;
                        }
                    }
                }

            }
            return answer;
        }
    }
}

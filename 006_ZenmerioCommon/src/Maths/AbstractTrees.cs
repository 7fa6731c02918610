/*
 * Finds, in a tree whose children come from a caller-supplied function, the first node meeting a
 * condition, searching depth-first in pre-order so each node is tested before any of its children.
 */
using System.Collections.Generic;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Maths
{
    public static class AbstractTrees
    {
        public static TNode FirstDescendant<TNode>(this TNode node, System.Predicate<TNode> condition,
            System.Func<TNode, IEnumerable<TNode>> getChildren,
            bool notFoundIsABug = true)
        {
            TNode result = default(TNode);

            if (CommonDebug.ReturningNullCheck(node,condition))
            {
                if (condition(node))
                {
                     result = node;
                }
                else
                {
                    // Children are searched in the order getChildren yields them, and the loop
                    // stops at the first subtree that gives a non-default result.
                    foreach (var child in getChildren(node))
                    {
                        result = child.FirstDescendant(condition, getChildren, notFoundIsABug: false);
                        if (!result.EqualsDefault())
                        {
                            break;
                        }
                    }
                }
            }
            return result;
        }
    }
}

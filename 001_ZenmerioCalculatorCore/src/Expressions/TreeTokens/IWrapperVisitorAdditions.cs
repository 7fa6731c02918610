/*
 * Extension that applies a visitor as visitor.CallVisit(leaf) by forwarding to leaf.Accept.
 */
namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    internal static class IWrapperVisitorAdditions
    {
        public static T CallVisit<T>(this ITypedWrapperVisitor<T> visitor, IWrapper leaf)
        {
            return leaf.Accept(visitor);
        }
    }
}

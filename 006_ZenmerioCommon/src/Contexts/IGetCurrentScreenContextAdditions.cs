/*
 * Finds the visible screen by starting at the given context and following
 * DoGetCurrentScreenContext along the chain with FuncAdditions.FollowChainToEnd.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Common.Contexts
{
    public static class IGetCurrentScreenContextAdditions
    {
        public static IScreenContext GetCurrentScreenContext(this IGetCurrentScreenContext context)
        {
            return FuncAdditions.FollowChainToEnd<IGetCurrentScreenContext, IScreenContext>((sc) => sc.DoGetCurrentScreenContext(), context);
        }
    }
}

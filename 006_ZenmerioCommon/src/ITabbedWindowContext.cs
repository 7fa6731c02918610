/*
 * Window context that also exposes its tab context.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Common
{
    public interface ITabbedWindowContext : IWindowContext
    {
        TabContext GetTabContext();
    }
}

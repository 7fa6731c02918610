/*
 * Supplies the current tab bar state.
 */
using Zenmerio.Common.Tabs;

namespace Zenmerio.Common
{
    public interface IGetTabBarState
    {
        TabBarState GetTabBarState();
    }
}

/*
 * Reads tab bar state through an IGetTabBarState: the active tab index, the screen context for a
 * window, and the screen context getters of the active stack.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Tabs;

namespace Zenmerio.Common
{
	public static class IGetTabBarStateAdditions
	{
		public static int GetActiveTabIndex(this IGetTabBarState getState)
		{
			// A null getter gives a null state, and -1 is passed to SafeInvoke as the fallback
			// index.
			TabBarState sta = getState?.GetTabBarState();
			return FuncAdditions.SafeInvoke(
				(TabBarState s) => s.ActiveTabIndex, sta, -1);
		}
		public static IScreenContext GetScreenContextViaTBS(this IGetTabBarState getState, IGetTabbedWindowContext getWindow)
		{
			// Unlike GetActiveTabIndex, this method and the next one do no null checks on the
			// getter or its state.
			return getState.GetTabBarState().GetScreenContext(getWindow);
		}
		public static System.Collections.Generic.List<IGetScreenContext> GetScreenContextGettersViaTBS(this IGetTabBarState getState)
		{
			return getState.GetTabBarState().ActiveStack.ScreenContextGetters;
		}
	}
}

/*
 * Records an action on the reachable last-action holder, doing nothing if the getter or its
 * LastAction is null.
 */
namespace Zenmerio.Common
{
	public static class IGetLastActionAdditions
	{
		public static void UpdateLastAction(this IGetLastAction getAction, string action)
		{
			getAction?.GetLastAction()?.Update(action);
		}
	}
}

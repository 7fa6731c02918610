/*
 * Extension method that asks for a screen pop by posting the context's PopKey to the default
 * NotificationCenter, with the context as sender.
 */
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.Contexts
{
public static class IScreenContextAdditions
{
	public static void Pop(this IScreenContext context)
	{
		var popKey = context.PopKey;
		NotificationCenter.DefaultCenter.Post(popKey, context, null);
	}
}
}

/*
 * Says whether a container context is a list or a scroll.
 */
namespace Zenmerio.Common.Graphics.ListView
{
	public enum ContainerContextType
	{
		List,
		Scroll
	}
}

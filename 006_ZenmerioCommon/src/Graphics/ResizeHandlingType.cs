/*
 * Resize response chosen by IScreenContext.GetResizeHandling: rebuild, or reposition components.
 */
namespace Zenmerio.Common.Graphics
{
	public enum ResizeHandlingType
	{
		FromScratch,
		MoveStuffAround
	}
}

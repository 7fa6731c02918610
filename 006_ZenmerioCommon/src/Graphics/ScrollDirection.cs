/*
 * Scroll axes allowed: none, vertical, horizontal, or both together.
 */
namespace Zenmerio.Common.Graphics
{
	public enum ScrollDirection
	{
		None,
		Vertical,
		Horizontal,
		Both
	}
}

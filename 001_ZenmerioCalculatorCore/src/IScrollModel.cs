/*
 * Holds whether scrolling should be animated.
 */
namespace Zenmerio.Common.Graphics.ListView
{
	public interface IScrollModel
	{
		bool Animate { get; set; }
	}
}

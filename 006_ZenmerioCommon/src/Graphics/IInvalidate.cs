/*
 * Invalidation entry point; its default argument FrameBackgroundDraw covers Frame, Background and
 * Draw.
 */
namespace Zenmerio.Common.Graphics
{
	public interface IInvalidate
	{
		void Invalidate(InvalidationType type = InvalidationType.FrameBackgroundDraw);
	}
}

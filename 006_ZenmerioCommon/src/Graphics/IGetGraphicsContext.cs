/*
 * Accessor returning a GraphicsContext from the implementing object.
 */
namespace Zenmerio.Common.Graphics
{
	public interface IGetGraphicsContext
	{
		GraphicsContext GetGraphicsContext();
	}
}

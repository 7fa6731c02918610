/*
 * Abstract clip shape that hands itself to a graphics context so the context can clip to it.
 */
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Graphics
{
	public abstract class ClipPath : IClipPath
	{

		public abstract bool CallClipToPath(GraphicsContext g);


	}

}

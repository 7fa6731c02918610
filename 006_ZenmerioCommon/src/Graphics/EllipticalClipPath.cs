/*
 * Clip shape for an ellipse inscribed in OuterRect. It passes itself to the context's elliptical
 * overload of ClipToPathImplementation.
 */
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Graphics
{
	public class EllipticalClipPath : ClipPath
	{

		public System.Drawing.RectangleF OuterRect { get; set; }
		public EllipticalClipPath(System.Drawing.RectangleF outerRect) : base()
		{
			OuterRect = outerRect;
		}

        public override bool CallClipToPath(GraphicsContext graphicsContext)
        {
			// The static type here selects the EllipticalClipPath overload, which returns false
			// unless a context overrides it.
			return graphicsContext.ClipToPathImplementation(this);
        }
    }

}

using System.Drawing;

namespace Zenmerio.Common
{
	public interface IWindow
	{
        Screen GetOwningScreen();

        /// <summary>
        /// Size in pixels, unlike GetFrame, which uses scaled units.
        /// </summary>
        Size GetPixelSize();

        //not pixels, some scaled unit
        RectangleF GetFrame();

	}
}

/*
 * Presents a whole Screen as an IWindow: its size is the screen's pixel size, and its frame is
 * that size passed through ToRectangleF.
 */
using System.Drawing;

namespace Zenmerio.Common
{
	public class FullScreenWindow : IWindow
	{
		public Screen Screen { get; set; }

		public FullScreenWindow(Screen screen)
		{
			Screen = screen;
		}

		#region IWindow implementation

		public Size GetPixelSize()
		{
			return Screen.PixelSize;
		}

		public RectangleF GetFrame()
		{
			return GetPixelSize().ToRectangleF();
		}

		public Screen GetOwningScreen()
		{
			return Screen;
		}

		#endregion
	}
}

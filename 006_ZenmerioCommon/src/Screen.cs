using System;
using System.Drawing;

namespace Zenmerio.Common
{
	/// <summary>
	/// A display: its size in drawing units and how many of them make an inch. The platform
	/// supplies a subclass and startup sets MainScreen.
	/// </summary>
	public abstract partial class Screen
	{
		/// <summary>
		/// Set once by the platform at startup, before any size in inches or centimetres is read.
		/// </summary>
		public static Screen MainScreen { get; set; }

		/// <summary>
		/// Drawing units per inch (for Android, the horizontal dots per inch).
		/// </summary>
		public abstract float ScreenInch { get; }

		/// <summary>
		/// The screen's size in device pixels.
		/// </summary>
		public abstract Size PixelSize { get; }

		public abstract bool IsTest();

		/// <summary>
		/// Device pixels per drawing unit. Platforms that draw in pixels keep the default 1.
		/// </summary>
		public virtual float Scale => 1;

		public virtual bool LikelyToHaveMultipleWindows => false;

		public Rectangle PixelFrame => new Rectangle(Point.Empty, PixelSize);

		/// <summary>
		/// The diagonal in inches, from the pixel size, the scale and the units per inch. For
		/// example, 1200 by 1600 pixels at 200 per inch gives 10.
		/// </summary>
		public float InchesDiagonal
		{
			get
			{
				var size = PixelSize;
				var diagonalUnits = Math.Sqrt((double)size.Width * size.Width + (double)size.Height * size.Height) / Scale;
				return (float)(diagonalUnits / ScreenInch);
			}
		}
	}
}

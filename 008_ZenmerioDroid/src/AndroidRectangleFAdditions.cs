using System.Drawing;
using Zenmerio.Common;

namespace Zenmerio.Droid
{
	/// <summary>
	/// Rectangle conversions the Android views need.
	/// </summary>
	public static class AndroidRectangleFAdditions
	{
		/// <summary>
		/// The whole-pixel rectangle nearest to this one.
		/// </summary>
		public static Rectangle ToRect(this RectangleF rect)
		{
			return Rectangle.Round(rect);
		}

		/// <summary>
		/// The thickness that insets this rectangle to the given one (Inset gives that rectangle
		/// back); a side where this rectangle sticks out is positive.
		/// </summary>
		public static ThicknessF InsetToRect(this RectangleF bounds, RectangleF rect)
		{
			return new ThicknessF(rect.Left - bounds.Left, rect.Top - bounds.Top, bounds.Right - rect.Right, bounds.Bottom - rect.Bottom);
		}
	}
}

using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics
{
	public static class ColorAdditions
	{
		/// <summary>
		/// The same colour with its blue channel one step toward the middle, so it looks the same
		/// but does not compare equal.
		/// </summary>
		public static Color ToSlightlyDifferentColor(this Color color)
		{
			var blue = color.B > 127 ? color.B - 1 : color.B + 1;
			return Color.FromArgb(color.A, color.R, color.G, blue);
		}

		/// <summary>
		/// Mostly transparent (alpha under half) or dark (brightness under half).
		/// </summary>
		public static bool IsDarkOrTransparent(this Color color)
		{
			return color.A < 128 || color.GetBrightness() < 0.5f;
		}
	}
}

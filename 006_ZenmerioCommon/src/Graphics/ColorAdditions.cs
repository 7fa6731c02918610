using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public static class ColorAdditions
	{
		/// <summary>
		/// Empty for a fully transparent colour, so debug lines only name colours that show.
		/// </summary>
		public static string ToStringTransparentEmpty(this Color color)
		{
			return color.A == 0 ? "" : color.ToString();
		}
	}
}

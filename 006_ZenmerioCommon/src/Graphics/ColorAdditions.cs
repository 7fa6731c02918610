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

		/// <summary>
		/// The colour; when there is none, a breakpoint, then the last-resort text colour.
		/// </summary>
		public static Color SafeColorWithCheck(this Color? color)
		{
			if (color.HasValue)
			{
				return color.Value;
			}
			Debugging.CommonDebug.ReturningNullCheck((object)null);
			return LastResorts.TextColor;
		}
	}
}

/*
 * Supplies a fixed palette of ten debug colors chosen by index, and maps debug tag names to
 * palette indexes.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common
{
	public class DebugStatics
    {
		public static Color DebugColor(int index)
		{
			// The index wraps around the palette, so index 12 picks entry 2; any negative index
			// gives black instead.
			var safeIndex = index % DebugColors.Count;
			if (index < 0)
            {
				return Color.Black;
            }
			return DebugColors[safeIndex];
		}

		public static List<Color> DebugColors = new List<Color>
		{
			Color.FromArgb(255, 255, 43, 0),
			Color.FromArgb(255, 0, 140, 255),
			Color.FromArgb(255, 31, 144, 24),
			Color.FromArgb(255, 157, 64, 171),
			Color.FromArgb(255, 255, 127, 0),
			Color.FromArgb(255, 255, 20, 127),
			Color.FromArgb(255, 153, 102, 51),
			Color.FromArgb(255, 0, 230, 230),
			Color.FromArgb(255, 127, 127, 0),
			Color.FromArgb(255, 127, 0, 127)
		};
	}

	public class DebugTags
    {
		public const string Startup = "Startup";
		public const string GlobalCache = "GlobalCache";
	}

	public static class DebugTagColors
	{
		public static int GetColorIndex(string tag)
        {
			// Only the Startup tag has an entry; every other tag, GlobalCache included, gets -1,
			// which DebugColor turns into black.
			if (tag == DebugTags.Startup)
			{
				return 2;
			}
			return -1;
        }

		public static Color GetColor(string tag)
        {
			return DebugStatics.DebugColor(GetColorIndex(tag));
        }
	}

}

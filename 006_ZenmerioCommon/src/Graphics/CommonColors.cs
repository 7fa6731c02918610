/*
 * Fixed shared colors, fully opaque: a blue cursor and a near-black menu background.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    public static class CommonColors
    {
        public static Color Cursor { get; } = Color.FromArgb(66, 110, 242);
        public static Color MenuBackground { get; } = Color.FromArgb(20, 20, 25);

    }
}

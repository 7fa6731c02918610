/*
 * Groups resource name constants for title bar artwork, along with a fixed, fully opaque color for
 * the back arrow.
 */
using System.Drawing;

namespace Zenmerio.Common
{
	public static class TitleBarResourcePaths
	{
		public const string Button = "TitleBar.TitleBarButton";

		public const string UpArrow = "TitleBar.UpArrowWhiteForTitleBar";

		public const string BackArrow = "TitleBar.BackArrow";
		public readonly static Color BackArrowColor = Color.FromArgb(0, 113, 190);
	}
}

using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// Height a banner ad takes for a given width, in screen units: the standard 50 point banner,
	/// or the 90 point leaderboard once the width holds one (728 points, 160 points to the inch).
	/// </summary>
	public class BannerSizes
	{
		public float BannerHeightForWidth(float width)
		{
			var screen = Screen.MainScreen;
			var leaderboardWidth = screen.ScreenInches(728f / 160f);
			var points = width >= leaderboardWidth ? 90f : 50f;
			return screen.ScreenInches(points / 160f, true);
		}
	}
}

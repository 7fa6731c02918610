/*
 * Bar placement values, used by IScreenContext.BannerAdPosition; None means unplaced.
 */
namespace Zenmerio.Common.Graphics.Bars
{
	public enum BarPositionType
	{
		None,
		Top,
		AboveTop,
		Bottom,
		BelowBottom
	}
}

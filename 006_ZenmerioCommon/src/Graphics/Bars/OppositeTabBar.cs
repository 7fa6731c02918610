/*
 * Strategy that puts the banner ad at the top when the tab bar is at the bottom.
 */
namespace Zenmerio.Common.Graphics.Bars;

public class OppositeTabBar : BarPositioningStrategy {
    public OppositeTabBar(bool isFixed) : base(isFixed) { }

    public override BarPositionType SuggestedBannerAdPositionForTabBarAtScreenBottom() {
        return BarPositionType.Top;
    }
}

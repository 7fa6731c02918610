/*
 * Strategy that suggests the top banner-ad position in both cases, including when the tab bar is
 * at the bottom.
 */
namespace Zenmerio.Common.Graphics.Bars;

public class TopBar : BarPositioningStrategy {
    public TopBar(bool isFixed) : base(isFixed) { }

    public override BarPositionType SuggestedBannerAdPositionForTabBarAtScreenBottom() {
        return BarPositionType.Top;
    }

    public override BarPositionType SuggestedBannerAdPosition() {
        return BarPositionType.Top;
    }
}

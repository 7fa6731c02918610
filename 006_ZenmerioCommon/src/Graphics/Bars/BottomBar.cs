/*
 * Strategy that suggests the bottom banner-ad position, even when the tab bar sits at the screen
 * bottom.
 */
namespace Zenmerio.Common.Graphics.Bars;

public class BottomBar : BarPositioningStrategy {
    public BottomBar(bool isFixed) : base(isFixed) { }

    public override BarPositionType SuggestedBannerAdPositionForTabBarAtScreenBottom() {
        return BarPositionType.Bottom;
    }
}

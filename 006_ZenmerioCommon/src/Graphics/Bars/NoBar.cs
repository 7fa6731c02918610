/*
 * Strategy for having no bar: it reports that none could exist, keeps no space for one, and
 * suggests no banner-ad position.
 */
namespace Zenmerio.Common.Graphics.Bars;

public class NoBar : BarPositioningStrategy {
    
    public NoBar() : base(false) { }

    public override bool BarCouldExist() {
        return false;
    }

    public override BarPositionType SuggestedBannerAdPosition() {
        return BarPositionType.None;
    }

    public override BarPositionType SuggestedBannerAdPositionForTabBarAtScreenBottom() => BarPositionType.None;
}

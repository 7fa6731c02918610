/*
 * Shared positioning strategy instances, each in a non-fixed and a fixed form, plus a no-bar one.
 * The mobile-only methods query the current operating system on every call. They return the no-bar
 * strategy unless the system reports being definitely mobile.
 */
namespace Zenmerio.Common.Graphics.Bars;

public static class BarPositioningStrategies {
    public static BarPositioningStrategy NoBar { get; } = new NoBar();
    public static BarPositioningStrategy Bottom { get; } = new BottomBar(false);
    public static BarPositioningStrategy BottomFixed { get; } = new BottomBar(true);
    public static BarPositioningStrategy Top { get; } = new TopBar(false);
    public static BarPositioningStrategy TopFixed { get; } = new TopBar(true);
    public static BarPositioningStrategy OppositeTabBar { get; } = new OppositeTabBar(false);
    public static BarPositioningStrategy OppositeTabBarFixed { get; } = new OppositeTabBar(true);

    public static BarPositioningStrategy OppositeTabBarFixedMobileOnly() {
        if (WJOperatingSystem.Current.IsDefinitelyMobile()) {
            return OppositeTabBarFixed;
        } else {
            return NoBar;
        }
    }
    
    public static BarPositioningStrategy OppositeTabBarMobileOnly() {
        if (WJOperatingSystem.Current.IsDefinitelyMobile()) {
            return OppositeTabBar;
        } else {
            return NoBar;
        }
    }
}

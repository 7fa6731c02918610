/*
 * Builds a bar position from three flags. None wins over the others, top picks the side, and
 * onScreen picks the edge position over its off-screen counterpart.
 */
namespace Zenmerio.Common.Graphics.Bars;
public static class BarPositionTypes {
    public static BarPositionType Get(bool top, bool onScreen, bool none = false) {
        if (none) {
            return BarPositionType.None;
        }
        if (top) {
            if (onScreen) {
                return BarPositionType.Top;
            } else {
                return BarPositionType.AboveTop;
            }
        }
        if (onScreen) {
            return BarPositionType.Bottom;
        } else {
            return BarPositionType.BelowBottom;
        }
    }
}

/*
 * Bar placement: none, at top or bottom, or just beyond either.
 */
namespace Zenmerio.Common.Graphics.Bars {
    public enum BarPositionType {
        None,
        AboveTop,
        Top,
        Bottom,
        BelowBottom,
    }
}

/*
 * The axes an element scrolls on; Both means vertical and horizontal together.
 */
namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public enum ScrollDirection
    {
        None,
        Vertical,
        Horizontal,
        Both
    }
}

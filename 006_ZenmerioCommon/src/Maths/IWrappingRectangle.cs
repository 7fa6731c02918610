/*
 * Exposes one read-only float rectangle, so implementers only need a getter.
 */
using System.Drawing;

namespace Zenmerio.Common.Maths
{
    public interface IWrappingRectangle
    {
        RectangleF WrappingRectangle { get; }
    }
}

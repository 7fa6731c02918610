/*
 * Exposes a read-only wrapping rectangle.
 */
using System.Drawing;

namespace Zenmerio.Common
{
    public interface IWrappingRectangle
    {
        RectangleF WrappingRectangle { get; }
    }
}

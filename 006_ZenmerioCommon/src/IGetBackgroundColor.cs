/*
 * Supplies a background colour as a System.Drawing colour.
 */
using System.Drawing;

namespace Zenmerio.Common
{
    public interface IGetBackgroundColor
    {
        Color GetBackgroundColor();
    }
}

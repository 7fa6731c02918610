/*
 * Supplies the arranged rectangle as a RectangleF.
 */
using System.Drawing;

namespace Zenmerio.Common
{
    public interface IGetArranged
    {
        RectangleF GetArranged();
    }
}

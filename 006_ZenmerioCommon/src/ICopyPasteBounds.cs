/*
 * Supplies the rectangle used for copy and paste.
 */
namespace Zenmerio.Common
{
    public interface ICopyPasteBounds
    {
        System.Drawing.RectangleF CopyPasteBounds();
    }
}

/*
 * Supplies a minimum ascent as a float.
 */
namespace Zenmerio.Common
{
    public interface IGetMinAscent
    {
        float GetMinAscent();
    }
}

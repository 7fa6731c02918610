/*
 * Clears layout, by default including the width and height properties.
 */
namespace Zenmerio.Common
{
    public interface IClearLayout
    {
        void ClearLayout(bool includingWidthAndHeightProperties = true);
    }
}

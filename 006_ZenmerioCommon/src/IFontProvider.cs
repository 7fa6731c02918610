/*
 * Provides a font whose point size can be overridden and the override cleared.
 */
namespace Zenmerio.Common
{
    public interface IFontProvider
    {
        CommonFont GetFont();
        void SetPointSizeOverride(float size);
        void ClearPointSizeOverride();
    }
}

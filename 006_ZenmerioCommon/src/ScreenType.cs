namespace Zenmerio.Common
{
    /// <summary>
    /// Device size class for picking layout.
    /// </summary>
    public enum ScreenType
    {
        Phone,
        SmallTablet,
        BigTablet
    }
}

namespace Zenmerio.Common
{
    /// <summary>
    /// Device size class for picking layout.
    /// </summary>
    public enum ScreenType
    {
        Phone,
        SmallTablet,
        BigTablet,
        Tablet,
        /// <summary>
        /// A desktop or laptop: not a mobile system.
        /// </summary>
        Computer,
        TABLET = Tablet
    }
}

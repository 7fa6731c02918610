#region Using directives


#endregion

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// What the current touch gesture scales; only None leaves the scale unchanged, since it is
    /// single-finger scrolling.
    /// </summary>
    public enum GraphZoomMode
    {
        /// <summary>
        /// The user is single-finger scrolling, no zooming
        /// </summary>
        None,
        /// <summary>
        /// The user is pinching to zoom perpendicular to the X axis
        /// </summary>
        X,
        /// <summary>
        /// The user is pinching to zoom perpendicular to the Y axis
        /// </summary>
        Y,
        /// <summary>
        /// The user is pinching perpendicular to lines with slope 1 or -1.
        /// </summary>
        XAndY
    }
}

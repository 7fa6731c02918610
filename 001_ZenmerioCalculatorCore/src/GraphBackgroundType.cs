#region Using directives


#endregion

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// The color of the plane where graphs are drawn.
    /// </summary>
    public enum GraphBackgroundType
    {
        /// <summary>
        /// Only these two background colors are offered; there is no custom color.
        /// </summary>
        White, Black,

        /// <summary>
        /// No graph settings to read the background from.
        /// </summary>
        Undefined
    }
}

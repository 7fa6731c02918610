#region Using directives


#endregion

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Whether angles are represented in radians or degrees
    /// </summary>
    public enum AngleMode
    { Radians, Degrees};
}

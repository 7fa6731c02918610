namespace Zenmerio.Common.Maths {
    /// <summary>
    /// A value that may be not a number.
    /// </summary>
    public interface INaN {
        bool IsNaN();
    }
}

namespace Zenmerio.Common.Maths
{
    /// <summary>
    /// Can be not-a-number.
    /// </summary>
    public interface INaN
    {
        bool IsNaN();
    }
}

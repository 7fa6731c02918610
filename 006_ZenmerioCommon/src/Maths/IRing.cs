namespace Zenmerio.Common.Maths
{
    /// <summary>
    /// Addition and multiplication.
    /// </summary>
    public interface IRing<T> : IAbelianGroup<T>, IMonoid<T>
    {
    }
}

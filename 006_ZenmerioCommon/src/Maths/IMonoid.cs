namespace Zenmerio.Common.Maths
{
    /// <summary>
    /// Multiplication with an identity (powers need only this).
    /// </summary>
    public interface IMonoid<T> : IGetOne<T>
    {
        T Times(T other);
    }
}

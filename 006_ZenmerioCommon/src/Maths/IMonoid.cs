namespace Zenmerio.Common.Maths {
    /// <summary>
    /// Values with an associative product and a one.
    /// </summary>
    public interface IMonoid<T> : IGetOne<T> {
        T Times(T other);
    }
}

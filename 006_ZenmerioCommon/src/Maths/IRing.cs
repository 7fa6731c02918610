namespace Zenmerio.Common.Maths {
    /// <summary>
    /// Values with a sum and a product.
    /// </summary>
    public interface IRing<T> : IAbelianGroup<T>, IMonoid<T> {
    }
}

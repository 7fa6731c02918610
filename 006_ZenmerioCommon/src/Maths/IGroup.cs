namespace Zenmerio.Common.Maths {
    /// <summary>
    /// A monoid whose values have inverses under the product.
    /// </summary>
    public interface IGroup<T> : IMonoid<T> {
        T GetInverse();
    }
}

namespace Zenmerio.Common.Maths {
    /// <summary>
    /// An abelian group with an order: Compare gives -1, 0 or 1.
    /// </summary>
    public interface ISignedAbelianGroup<T> : IAbelianGroup<T> {
        int Compare(T other);
    }
}

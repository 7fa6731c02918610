namespace Zenmerio.Common.Maths {
    /// <summary>
    /// A ring whose nonzero values have inverses.
    /// </summary>
    public interface IField<T> : IRing<T>, IGroup<T> {
    }
}

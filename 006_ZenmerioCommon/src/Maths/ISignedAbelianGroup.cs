namespace Zenmerio.Common.Maths
{
    /// <summary>
    /// An ordered additive group: Compare gives -1, 0 or 1.
    /// </summary>
    public interface ISignedAbelianGroup<T> : IAbelianGroup<T>
    {
        int Compare(T other);
    }
}

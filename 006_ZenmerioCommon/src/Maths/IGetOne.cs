namespace Zenmerio.Common.Maths {
    /// <summary>
    /// A value that can give the one of its kind.
    /// </summary>
    public interface IGetOne<T> {
        T GetOne();
    }
}

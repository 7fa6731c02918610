namespace Zenmerio.Common.Maths {
    /// <summary>
    /// A value that can give the zero of its kind.
    /// </summary>
    public interface IGetZero<T> {
        T GetZero();
    }
}

namespace Zenmerio.Common.Maths
{
    /// <summary>
    /// A monoid where every member has an inverse (division).
    /// </summary>
    public interface IGroup<T> : IMonoid<T>
    {
        T GetInverse();
    }
}

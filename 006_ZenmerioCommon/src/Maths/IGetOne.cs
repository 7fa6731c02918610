namespace Zenmerio.Common.Maths
{
    /// <summary>
    /// Has a multiplicative identity.
    /// </summary>
    public interface IGetOne<T>
    {
        T GetOne();
    }
}

namespace Zenmerio.Common.Maths
{
    /// <summary>
    /// Has an additive identity.
    /// </summary>
    public interface IGetZero<T>
    {
        T GetZero();
    }
}

namespace Zenmerio.Common.Maths
{
    /// <summary>
    /// A ring with division.
    /// </summary>
    public interface IField<T> : IRing<T>, IGroup<T>
    {
    }
}

namespace Zenmerio.Common.Maths
{
    /// <summary>
    /// Addition with negation (subtraction); members also know their one.
    /// </summary>
    public interface IAbelianGroup<T> : IGetZero<T>, IGetOne<T>
    {
        T Plus(T other);
        T GetNegation();
    }
}

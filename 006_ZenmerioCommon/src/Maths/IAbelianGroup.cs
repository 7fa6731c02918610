namespace Zenmerio.Common.Maths {
    /// <summary>
    /// Values with a commutative sum, a zero and negations; GetOne gives the unit the negative
    /// one is made from.
    /// </summary>
    public interface IAbelianGroup<T> : IGetZero<T>, IGetOne<T> {
        T Plus(T other);
        T GetNegation();
    }
}

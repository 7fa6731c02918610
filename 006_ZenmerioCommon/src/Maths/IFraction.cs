namespace Zenmerio.Common.Maths {
    /// <summary>
    /// A numerator over a denominator of integer-like values.
    /// </summary>
    public interface IFraction<T> {
        T GetNumerator();
        T GetDenominator();
        T GetOne();
        T GetZero();
        IFraction<T> Simplify();
    }
}

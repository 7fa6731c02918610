namespace Zenmerio.Common.Maths
{
    /// <summary>
    /// A numerator over a denominator of whole numbers of type T.
    /// </summary>
    public interface IFraction<T>
    {
        T GetNumerator();
        T GetDenominator();
        /// <summary>
        /// One and zero of the numerator's type.
        /// </summary>
        T GetOne();
        T GetZero();
        IFraction<T> Simplify();
    }
}

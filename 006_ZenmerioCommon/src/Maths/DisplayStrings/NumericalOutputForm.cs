namespace Zenmerio.Common.Maths.DisplayStrings
{
    /// <summary>
    /// How a number is shown; GetEncoding names the form in saved settings. The base shows a
    /// decimal.
    /// </summary>
    public abstract class NumericalOutputForm
    {
        protected NumericalOutputForm()
        {
        }

        public virtual string DisplayString(double value, int decimalPlaces, int maxDigitsForDecimal, bool commas, bool trailingZeroes)
        {
            return NumberFormatAdditions.DisplayString(value, decimalPlaces, maxDigitsForDecimal, commas, trailingZeroes);
        }

        public abstract string GetEncoding();

        public override string ToString()
        {
            return GetEncoding();
        }
    }
}

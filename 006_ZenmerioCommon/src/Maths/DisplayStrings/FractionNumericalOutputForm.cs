namespace Zenmerio.Common.Maths.DisplayStrings
{
    /// <summary>
    /// A close fraction (e.g. 3/4); numbers with none are shown as decimals.
    /// </summary>
    public class FractionNumericalOutputForm : NumericalOutputForm
    {
        public override string DisplayString(double value, int decimalPlaces, int maxDigitsForDecimal, bool commas, bool trailingZeroes)
        {
            var fraction = LongFraction.FromDouble(value);
            return fraction?.ToFractionDisplayString() ?? base.DisplayString(value, decimalPlaces, maxDigitsForDecimal, commas, trailingZeroes);
        }

        public override string GetEncoding()
        {
            return "Fraction";
        }
    }
}

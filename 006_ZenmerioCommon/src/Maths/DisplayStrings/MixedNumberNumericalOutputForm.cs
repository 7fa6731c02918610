namespace Zenmerio.Common.Maths.DisplayStrings
{
    /// <summary>
    /// A whole part and a close fraction (e.g. 1 1/2); numbers with none are shown as decimals.
    /// </summary>
    public class MixedNumberNumericalOutputForm : NumericalOutputForm
    {
        public override string DisplayString(double value, int decimalPlaces, int maxDigitsForDecimal, bool commas, bool trailingZeroes)
        {
            var fraction = LongFraction.FromDouble(value);
            return fraction?.ToMixedNumberDisplayString() ?? base.DisplayString(value, decimalPlaces, maxDigitsForDecimal, commas, trailingZeroes);
        }

        public override string GetEncoding()
        {
            return "MixedNumber";
        }
    }
}

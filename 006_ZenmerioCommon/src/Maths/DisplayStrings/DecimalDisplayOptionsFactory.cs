/*
 * Builds named DecimalDisplayOptions presets through a single Create method that reorders its
 * arguments into the options constructor. The presets are static properties, initialised once and
 * shared by every caller. Each preset holds a mutable object, so changing a field on a preset
 * changes it for all users. A private variant needs a copy made with the copy constructor.
 */
namespace Zenmerio.Common.Maths.DisplayStrings
{
    public static class DecimalDisplayOptionsFactory
    {
        /// <summary>
        /// Information about 15-17 significant decimal digits: https://en.wikipedia.org/wiki/Double-precision_floating-point_format
        /// </summary>
        public const int DoublePrecisionDigits = 15;

        public static DecimalDisplayOptions Create(int decimalPlaces, int maxDigitsForDecimal, int maxDigitsForExact, int minPowerOfTenForDecimal, bool engineeringNotationInsteadOfScientific, bool commas, bool trailingZeroes, bool sigFigs, double complexRoundoffTolerance)
        {
            return new DecimalDisplayOptions(decimalPlaces, commas, trailingZeroes, complexRoundoffTolerance, maxDigitsForDecimal, maxDigitsForExact, minPowerOfTenForDecimal, sigFigs, engineeringNotationInsteadOfScientific);
        }

        /// <summary>
        /// Sets both digit caps to int.MaxValue and the power-of-ten cutoff to int.MinValue, with
        /// commas, trailing zeroes and sig figs all off.
        /// </summary>
        public static DecimalDisplayOptions AlwaysDecimalWithPlaces(int places)
        {
            return Create(places, int.MaxValue, int.MaxValue, int.MinValue, false, false, false, false, 1e-12);
        }

        public static DecimalDisplayOptions GenericWithPlaces(int places)
        {
            // Caps both digit counts at 9 and sets the power-of-ten cutoff to -4. The tolerance of
            // 1e-12 matches the other presets.
            return Create(places, 9, 9, -4, false, false, false, false, 1e-12);
        }

        /// <summary>
        /// Passes -1 (LosslessDecimalPlaces) as the place count instead of a real number of places.
        /// </summary>
        public static DecimalDisplayOptions Lossless { get; } = AlwaysDecimalWithPlaces(DecimalDisplayOptions.LosslessDecimalPlaces);

        public static DecimalDisplayOptions GenericForUser { get; } = DecimalDisplayOptionsFactory.GenericWithPlaces(8);

        public static DecimalDisplayOptions DefiniteIntegralArea { get; } = GenericWithPlaces(4);

        public static DecimalDisplayOptions DoubleMaxPrecisionDecimal { get; } = AlwaysDecimalWithPlaces(DoublePrecisionDigits);

        /// <summary>
        /// The only preset here with commas switched on. It uses 10 places and a power-of-ten
        /// cutoff of -10.
        /// </summary>
        public static DecimalDisplayOptions Decimal { get; } = Create(10, int.MaxValue, int.MaxValue, -10, false, true, false, false, 1e-12);

        /// <summary>
        /// Scientific and Engineering differ only in the notation flag. Both use 6 places and set
        /// the digit caps and the cutoff to 0.
        /// </summary>
        public static DecimalDisplayOptions Scientific { get; } = Create(6, 0, 0, 0, false, false, false, false, 1e-12);

        public static DecimalDisplayOptions Engineering { get; } = Create(6, 0, 0, 0, true, false, false, false, 1e-12);
    }
}

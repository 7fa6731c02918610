
/*
 * Builds NumberDisplaySettings from an output form plus DecimalDisplayOptions, either supplied
 * directly or made through DecimalDisplayOptionsFactory.Create. It also keeps a few shared
 * presets. The presets read OutputForms properties when this class is first initialised, so those
 * properties must already be assigned or the presets hold null forms.
 */
namespace Zenmerio.Common.Maths.DisplayStrings
{
    public static class NumberDisplaySettingsFactory
    {
        public static NumberDisplaySettings Create(IGetFunctionName meta, DecimalDisplayOptions options)
        {
            return new NumberDisplaySettings(meta, options);
        }

        /// <summary>
        /// Reorders its arguments for DecimalDisplayOptionsFactory.Create. Here roundingThreshhold
        /// comes before sigFigs, but there it comes after.
        /// </summary>
        public static NumberDisplaySettings Create(IGetFunctionName outputForm, int decimalPlaces, int maxDigitsForDecimal, int maxDigitsForExact, int minPowerOfTenForDecimal, bool engineeringNotationAsOpposedToScientific, bool commas, bool trailingZeroes, double roundingThreshhold, bool sigFigs)
        {
            DecimalDisplayOptions options = DecimalDisplayOptionsFactory.Create(decimalPlaces, maxDigitsForDecimal, maxDigitsForExact, minPowerOfTenForDecimal, engineeringNotationAsOpposedToScientific, commas, trailingZeroes, sigFigs, roundingThreshhold);

            return Create(outputForm, options);
        }

        public static NumberDisplaySettings AlwaysDecimalWithPlaces(int decimalPlaces)
        {
            return Create(OutputForms.Decimal, decimalPlaces, int.MaxValue, int.MaxValue, int.MinValue, false, false, false, 1e-12, false);
        }

        /// <summary>
        /// Returns the AlwaysDecimal preset with 8 places, not options built from
        /// DecimalDisplayOptions.LosslessDecimalPlaces.
        /// </summary>
        public static NumberDisplaySettings LosslessDecimal
        {
            get
            {
                return AlwaysDecimal;
            }
        }

        public static NumberDisplaySettings AlwaysDecimal { get; } = AlwaysDecimalWithPlaces(8);

        /// <summary>
        /// Shares one options object with DecimalDisplayOptionsFactory.DoubleMaxPrecisionDecimal,
        /// so edits made through either reach both. LosslessWrapper likewise shares
        /// DecimalDisplayOptionsFactory.Lossless.
        /// </summary>
        public static NumberDisplaySettings DoubleMaxPrecisionDecimal { get; } = Create(OutputForms.Decimal, DecimalDisplayOptionsFactory.DoubleMaxPrecisionDecimal);

        public static NumberDisplaySettings LosslessWrapper { get; } = Create(OutputForms.Identity, DecimalDisplayOptionsFactory.Lossless);
    }
}

using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Common.Maths {
    /// <summary>
    /// Value paired with a count of significant figures. AllFiguressAreSignificant means the
    /// precision is unlimited.
    /// </summary>
    public class SigFigDouble : IOverrideNumberDisplaySettings {
        public const int ManySigFigs = 1000;

        /// <summary>
        /// All figures are significant must be at least as large as ManySigFigs
        /// This should never be used in hand written expressions, since it's difficult
        /// to read the expression correctly. It's mostly a hack to facilitate programmatic output
        /// </summary>
        public const int AllFiguressAreSignificant = int.MaxValue;

        public double Value { get;
            set; }

        public int SigFigs { get; set; }

        public SigFigDouble(double value, int sigFigs) {
            Value = value;
            SigFigs = sigFigs;
        }

        public SigFigDouble(double value):this(value,AllFiguressAreSignificant)
        {

        }

        public SigFigDouble Clone()
        {
            return new SigFigDouble(Value,SigFigs);
        }

        /// <summary>
        /// This is useful for picking a roundoff tolerance
        /// 
        /// SigFigDouble(10,2).GetExponentOfLastSignificantDigit() = 0
        /// SigFigDouble(10,1).GetExponentOfLastSignificantDigit() = 1
        /// SigFigDouble(10,10).GetExponentOfLastSignificantDigit() = -8
        /// SigFigDouble(0,2).GetExponentOfLastSignificantDigit() = int.MinValue
        /// </summary>
        public int GetExponentOfLastSignificantDigit()
        {
            var mag = Value;
            int result;
            if (mag == 0.0 || SigFigs == AllFiguressAreSignificant)
            {
                result = int.MinValue;
            }
            else
            {
                // Floor before the cast to int, since truncating toward zero would land magnitudes
                // below 1 one place too high. Example: 0.05 with 1 sig fig gives -2.
                result = (int)System.Math.Floor(System.Math.Log10(System.Math.Abs(mag))) - SigFigs + 1;
            }
            return result;
        }

        public string ToString(bool roundTrip) {
            var valueString = Value.ToString(roundTrip);
            var sigFigs = SigFigs;
            // Counts of ManySigFigs or more count as unlimited and get no underscore marker.
            if (sigFigs < ManySigFigs) {
                valueString = SigFigDoubleAdditions.InsertUnderscoreIntoEncodedString(valueString, sigFigs);
            }
            return valueString;
        }

        public override string ToString() {
            return ToString(roundTrip: true);
        }

        /// <summary>
        /// Widens DecimalPlaces to show sigFigs digits, but only when sigFigs exceeds the current
        /// places. Example: 123.4 with 5 sig figs needs 5 - 2 = 3 places in decimal notation.
        /// </summary>
        public NumberDisplaySettings OverrideSettings(NumberDisplaySettings rawSettings) {
            var sigFigs = SigFigs;
            var rawPlaces = rawSettings.DecimalPlaces;
            var mag = Value;
            var places = sigFigs;
            // Values of magnitude 1 or less keep places equal to sigFigs, with no adjustment for
            // leading zeros.
            if (System.Math.Abs(mag) > 1.0) {
                var options = rawSettings.DecimalOptions;
                var useEng = mag.ScientificOrEngineeringNotation(options);
                if (!useEng) {
                    var floorLogMag = mag.OrderOfMagnitude(10);
                    places -= floorLogMag;
                }
            }

            NumberDisplaySettings result;
            if (sigFigs > rawPlaces) {
                result = new NumberDisplaySettings(rawSettings);
                result.DecimalPlaces = places;
            } else {
                result = rawSettings;
            }
            return result;
        }
    }
}

/*
 * Turns doubles, significant-figure doubles and complex numbers into display text under
 * DecimalDisplayOptions. The DisplayString that takes options is the hub: the other double
 * overloads build options and delegate to it, and the complex and term formatters call it for each
 * part. It picks lossless text, a special-case word, engineering notation or a .NET format string,
 * and TrimDisplayString tidies that string's output.
 */
using System;
using System.Globalization;
using System.Numerics;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Common.Maths
{
    public static class NumberFormatAdditions
    {
        /// <summary>
        /// Shown for positive and negative infinity alike.
        /// </summary>
        public const string Overflow = "Overflow";

        /// <summary>
        /// Normalizes .NET exponent text and trims the mantissa: "1.500E+005" splits into "1.500"
        /// and "+005", the exponent loses its sign and leading zeros to become "E5", and with
        /// trimming the mantissa becomes "1.5", giving "1.5E5".
        /// </summary>
        public static string TrimDisplayString(string s, int decimalPlaces, bool trimTrailingZeros)
        {
            var ePosition = StringAdditions.IndexOfInvariant(s, "E");
            string sInitial;
            string exponent;
            if (ePosition == -1)
            {
                sInitial = s;
                exponent = "";
            }
            else
            {
                sInitial = s.Substring(0, ePosition);
                var rawExponent = s.Substring(ePosition + 1);
                if (StringAdditions.StartsWithInvariant(rawExponent, "-"))
                {
                    var unSignedExponent = rawExponent.Substring(1).TrimStart('0');
                    exponent = "E-" + unSignedExponent;
                }
                else
                {
                    rawExponent = rawExponent.TrimStart('+', '0');
                    exponent = "E" + rawExponent;
                }
            }



            string sTrimmed;
            // Trailing zeros are trimmed only when a '.' is present, so integers such as "100"
            // keep their zeros.
            if (StringAdditions.IndexOfInvariant(sInitial, ".") == -1)
            {
                sTrimmed = sInitial;
            }
            else
            {
                // s is a decimal
                if (trimTrailingZeros)
                {
                    sTrimmed = sInitial.TrimEnd('0');
                }
                else
                {
                    sTrimmed = sInitial;
                }
            }

            // A mantissa trimmed from "2.000" to "2." would otherwise keep a dangling point.
            if (StringAdditions.EndsWithInvariant(sTrimmed, "."))
            {
                sTrimmed = sTrimmed.Substring(0, sTrimmed.Length - 1);
            }

            return sTrimmed + exponent;

        }
    /// <summary>
    /// Null means the value needs ordinary formatting; callers test for it before choosing a
    /// notation.
    /// </summary>
    public static string SpecialCaseDisplayString(this double value) {
            if (Double.IsInfinity(value)) {
                return Overflow;
            }
            if (Double.IsNaN(value)) {
                return "undefined";
            }
            return null;
        }

        /// <summary>
        /// Formats the plain value first, then, when the options ask for significant figures, marks
        /// the last one with an underscore.
        /// </summary>
        public static string DisplayString(this SigFigDouble value, DecimalDisplayOptions options)
        {
            var encodedIn = value.Value.DisplayString(options);
            string result;
            if (options.SigFigs)
            {
                var sigFigs = value.SigFigs;
                result = SigFigDoubleAdditions.InsertUnderscoreIntoEncodedString(encodedIn, sigFigs);
            }
            else
            {
               result = encodedIn;
            }
            return result;
        }

        /// <summary>
        /// Scales the magnitude into [1, 1000) in steps of a thousand, so the exponent is a
        /// multiple of 3: 0.0005 goes to 0.5 and then 500 with exponent -6, giving "500E-6" up to
        /// the mantissa's formatting. Zero returns first because the second loop would never end on
        /// it, and an infinity would never leave the first, so DisplayString screens out infinities
        /// before calling here.
        /// </summary>
        private static string EngineeringDisplayString(this double value, int decimalPlaces, bool trailingZeroes) {
            if (value == 0.0) {
                return "0";
            }
            var exponent = 0;
            var absoluteValueoMantissa = Math.Abs(value);
            while (absoluteValueoMantissa >= 1e3) {
                exponent += 3;
                absoluteValueoMantissa /= 1e3;
            }
            while (absoluteValueoMantissa < 1.0) {
                exponent -= 3;
                absoluteValueoMantissa *= 1e3;
            }

            var options = DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(decimalPlaces);
            options.TrailingZeroes = trailingZeroes;
            var mantissaString = absoluteValueoMantissa.DisplayString(options);
            var result = mantissaString;
            if (exponent != 0) {
                result += "E" + exponent;
            }
            // Only the magnitude was scaled, so the sign is put back in front at the end.
            if (value < 0) {
                result = "-" + result;
            }
            return result;
        }

        /// <summary>
        /// Decimal form with these places, scientific once the integer part has more than
        /// maxDigitsForDecimal digits or the value is below 10^-decimalPlaces.
        /// </summary>
        public static string DisplayString(this double value, int decimalPlaces, int maxDigitsForDecimal, bool commas, bool trailingZeroes)
        {
            var options = DecimalDisplayOptionsFactory.Create(decimalPlaces, maxDigitsForDecimal, maxDigitsForDecimal, -decimalPlaces, false, commas, trailingZeroes, false, 1e-12);
            return value.DisplayString(options);
        }

        public static string DisplayString(this double value, int decimalPlaces)
        {
            var options = DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(decimalPlaces);
            return value.DisplayString(options);
        }

        /// <summary>
        /// True when the magnitude reaches 10 to MaxDigitsForDecimal or falls below 10 to
        /// MinPowerOfTenForDecimal; with 6 and -4, both 1234567 and 0.00005 qualify. Infinities and
        /// NaN give false.
        /// </summary>
        public static bool ScientificOrEngineeringNotation(this double value, DecimalDisplayOptions options)
        {
            var result = false;
            if (value.SpecialCaseDisplayString() == null) {
                var maximumDigitsForDecimalNotation = options.MaxDigitsForDecimal;
                var minPowerOfTenForDecimal = options.MinPowerOfTenForDecimal;
                var absoluteValue = Math.Abs(value);
                var maxThreshold = Math.Pow(10,maximumDigitsForDecimalNotation);
                var minThreshold = Math.Pow(10,minPowerOfTenForDecimal);
                result = ((absoluteValue >= maxThreshold) || (absoluteValue < minThreshold));
            }
            return result;
        }

        public static string DisplayString(this double value, DecimalDisplayOptions options)
        {
            string result;
            var decimalPlaces = options.DecimalPlaces;
            // Decimal places of -1 select the lossless form and bypass every other option.
            if (decimalPlaces == -1) {
                result = value.ToStringLossless();
                return result;
            }

            result = value.SpecialCaseDisplayString();
            var useEngineeringNotationForLargeNumbers = options.EngineeringNotationWhenTooBig;
            var useCommaSeparation = options.Commas;
            var includeTrailingZeroes = options.TrailingZeroes;
            // Zero returns before the notation choice; besides giving the "0" text, this keeps the
            // leading-zero loop below from running forever.
            if (value == 0.0) {
                return "0";
            } else if (result != null) {
                return result;
            }
            var useScientificNotationForLargeNumbers = value.ScientificOrEngineeringNotation(options);
            // Engineering notation is used only when the value is out of decimal range and the
            // options ask for it; other out-of-range values get scientific E format.
            if (useScientificNotationForLargeNumbers && useEngineeringNotationForLargeNumbers) {
                return value.EngineeringDisplayString(decimalPlaces, trailingZeroes: includeTrailingZeroes);
            }
            var useScientificOrEngineeringNotation = useScientificNotationForLargeNumbers && !useEngineeringNotationForLargeNumbers;
            // int.MaxValue places asks for every place the value has: a double carries no more
            // than DoublePrecisionDigits, and the format string takes no more than that.
            if (decimalPlaces == int.MaxValue) {
                decimalPlaces = DecimalDisplayOptionsFactory.DoublePrecisionDigits;
            }
            if (!useScientificOrEngineeringNotation) {
                // shift the decimal point to the right to make numbers less then 1 look nice
                var absoluteValue = Math.Abs(value);
                // Adds one place per leading zero so small values keep their digits: 0.0123 with 2
                // places passes through 0.123 and 1.23 and ends with 4 places, giving "F4" and
                // "0.0123".
                while (absoluteValue < 1) {
                    absoluteValue *= 10;
                    ++decimalPlaces;
                }
            }

            // E gives scientific text, N adds group commas and F gives plain fixed-point; 1234.5
            // with "N2" gives "1,234.50", which is trimmed to "1,234.5" unless trailing zeros are
            // kept.
            var maxDecimalPlacesString = decimalPlaces.ToString();
            string formatString;
            if (useScientificOrEngineeringNotation)
            {
                formatString = "E" + maxDecimalPlacesString;
            }
            else
            {
                if (useCommaSeparation)
                {
                    formatString = "N" + maxDecimalPlacesString;
                }
                else
                {
                    formatString = "F" + maxDecimalPlacesString;
                }
            }
            // The format strings use the invariant culture, so the decimal separator is the '.'
            // that TrimDisplayString looks for.
            var doubleString = value.ToString(formatString, CultureInfo.InvariantCulture);
            result = NumberFormatAdditions.TrimDisplayString(doubleString, decimalPlaces,
                trimTrailingZeros: !includeTrailingZeroes);
            return result;
        }

        public static string DisplayString(this Complex z, int decimalPlaces) {
            var options = DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(decimalPlaces);
            return z.DisplayString(options);
        }

        /// <summary>
        /// Exact zero shows "0". A value within the roundoff tolerance of the real axis shows only
        /// its real part, and one near the imaginary axis shows only its i term. Anything else,
        /// including a value near both axes, shows the real part followed by a signed i term, as in
        /// "3+2i".
        /// </summary>
        public static string DisplayString(this Complex value, DecimalDisplayOptions options) {
            const string imaginarySymbolString = "i";
            string result;
            if (value == Complex.Zero) {
                result = "0";
            } else {
                var roundoffTolerance = options.ComplexRoundoffTolerance;
                var isAlmostAReal = value.IsAlmostReal(roundoffTolerance);
                var isAlmostAnImaginary = value.IsAlmostImaginary(roundoffTolerance);
                if (isAlmostAReal && (!isAlmostAnImaginary)) {
                    result = value.Real.DisplayString(options);
                }
                else if (isAlmostAnImaginary && (!isAlmostAReal))
                {
                    result = value.Imaginary.TermDisplayString(options, imaginarySymbolString, showPlusSign: false);
                }
                else {
                    var right = value.Real.DisplayString(options);
                    var left = value.Imaginary.TermDisplayString(options, imaginarySymbolString, showPlusSign: true);
                    result = right + left;
                }

            }
            return result;
        }

        /// <summary>
        /// Formats value as a multiple of coefficient: an empty coefficient gives the bare number,
        /// a negative gets "-" before its magnitude's term, and zero gives "0" or "+0". A formatted
        /// coefficient of "1" is dropped, so 1 with "i" is "i" and -2 is "-2i"; since the test runs
        /// on the formatted text, a value that rounds to 1 also collapses.
        /// </summary>
        public static string TermDisplayString(this double value, DecimalDisplayOptions settings, string coefficient, bool showPlusSign) {
            string result;
            if (coefficient == "") {
                result = value.DisplayString(settings);
            }
            else if (value < 0) {
                result = "-" + (-value).TermDisplayString(settings, coefficient, false);
            }
            else {
                var s = showPlusSign ? "+" : "";
                if (value == 0) {
                    result = s + "0";
                }
                else {

                    var coef = value.DisplayString(settings);
                    if (coef == "1") {
                        coef = "";
                    }
                    result = (s + coef) + coefficient;
                }
            }
            return result;
        }
    }
}

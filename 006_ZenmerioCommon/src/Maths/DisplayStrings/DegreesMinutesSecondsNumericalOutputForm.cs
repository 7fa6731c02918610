/*
 * Formats a number of degrees as degrees, minutes and seconds; 12.5 gives degrees 12, minutes 30
 * and seconds 0, with seconds formatted to up to six places.
 */
using System;

namespace Zenmerio.Common.Maths.DisplayStrings
{
    public class DegreesMinutesSecondsNumericalOutputForm : NumericalOutputForm
    {
        public DegreesMinutesSecondsNumericalOutputForm() : base() { }

        public override string DisplayString(double value, int decimalPlaces, int maxDigitsForDecimal, bool commas, bool trailingZeroes)
        {
            double absValue = Math.Abs(value);
            if (value == 0) { return "0"; }
            // The cast truncates toward zero, so degrees keeps the sign, while minutes and seconds
            // are built from the absolute value.
            int degrees = (int)value;
            double dminutes = 60 * (absValue - Math.Abs(degrees));
            int minutes = (int)dminutes;
            double seconds = 60 * (dminutes - minutes);
            if (seconds < 0.000001) { seconds = 0; }
            // Seconds within 0.000001 of 60 become zero and add one to minutes.
            if (seconds > 59.999999) { seconds = 0; minutes++; }
            var strSeconds = NumberFormatAdditions.DisplayString(seconds, 6, 6, false, false);
            // For -0.5, degrees is 0 and would show no sign, so the minus is prefixed explicitly.
            string result = (value < 0 && degrees == 0 ? "-" : "") + degrees + "°" + minutes + "′" + strSeconds + "″";
            return result;
        }

        public override string GetEncoding()
        {
            return "DegreesMinutesSeconds";
        }
    }
}

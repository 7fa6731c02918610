/*
 * Shared thresholds for floating-point comparisons, plus size limits.
 */
namespace Zenmerio.Common
{
    public static class NumericalTolerances
    {
        public const double TrigFunctionInputCloseToPiOver2 = 1e-14;
        public const double DoubleCloseToInteger = 1e-12;
        /// <summary>
        /// The double tolerances from smallest to largest: small 1e-15, typical and
        /// close-to-integer 1e-12, moderate 1e-9, and generous 1e-6.
        /// </summary>
        public const double DoubleSmallRoundoff = 1e-15;
        public const double DoubleTypicalRoundoff = 1e-12;
        public const double DoubleGenerousRoundoff = 1e-6;
        public const double DoubleModerateRoundoff = 1e-9;

        public const float FloatTypicalRoundoff = 1e-6f;

        /// <summary>
        /// A float cap on a screen width or height, and an int cap on a digit count.
        /// </summary>
        public const float ScreenWidthOrHeightTooBig = 100000;
        public const int TooManyDigits = 100000;
    }
}

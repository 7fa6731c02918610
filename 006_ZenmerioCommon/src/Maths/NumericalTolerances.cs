/*
 * Compile-time thresholds for comparing doubles and floats, from 1e-14 up to 1e-6, plus a 1e6
 * limit on screen width or height. As const fields, their values are built into each caller when
 * it is compiled.
 */
namespace Zenmerio.Common.Maths
{
    public static class NumericalTolerances
    {
        public const double TrigFunctionInputCloseToPiOver2 = 1.0E-14;
        public const double DoubleCloseToInteger = 1.0E-12;
        public const double DoubleTypicalRoundoff = 1.0E-12;
        public const double DoubleGenerousRoundoff = 1.0E-6;
        public const double DoubleModerateRoundoff = 1.0E-9;
        public const float FloatTypicalRoundoff = 1.0E-6f;

        public const float ScreenWidthOrHeightTooBig = 1.0E+6f;

    }
}

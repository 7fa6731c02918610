namespace Zenmerio.Common.Maths
{
    /// <summary>
    /// Holds roundoff tolerances of different types.
    /// </summary>
    public static class RoundoffTolerances
    {
        // Note tha Math.PI/2.0 is about 1.5707963267948966.
        public const double TrigFunctionInputCloseToPiOver2 = 1e-14;


        /// <summary>
        /// Maximum distance from an integer for a double to count as that integer.
        /// </summary>
        public const double DoubleCloseToInteger = 1e-12;

        public const double DoubleTypicalRoundoff = 1e-12;

        /// <summary>
        /// Widest double tolerance here, ordered 1e-12 &lt; 1e-9 &lt; 1e-6.
        /// </summary>
        public const double DoubleGenerousRoundoff = 1E-06;

        public const double DoubleModerateRoundoff = 1E-09;

        /// <summary>
        /// Float counterpart of the typical roundoff, larger since floats hold fewer digits.
        /// </summary>
        public const float FloatTypicalRoundoff = 1e-06f;


    }
}

/*
 * Holds mutable settings for turning numbers into decimal strings: place count, grouping commas,
 * trailing zeroes, a roundoff tolerance, digit-count caps, a power-of-ten cutoff, significant
 * figures and engineering notation. The copy constructor feeds the source's values back through
 * the main constructor, so the copy is a separate object that can be edited without touching the
 * source.
 */
namespace Zenmerio.Common.Maths.DisplayStrings
{
    public class DecimalDisplayOptions
    {
        /// <summary>
        /// Marker value for DecimalPlaces. The factory's Lossless preset passes it in place of a
        /// real place count.
        /// </summary>
        public const int LosslessDecimalPlaces = -1;

        public int DecimalPlaces { get; set; }

        public bool Commas { get; set; }

        public bool TrailingZeroes { get; set; }

        public double ComplexRoundoffTolerance { get; set; }

        public int MaxDigitsForDecimal
        { get; set; }

        public int MaxDigitsForInteger
        { get; set; }

        public int MaxDigitsForExact
        { get; set; }


        public int MinPowerOfTenForDecimal
        { get; set; }

        public bool EngineeringNotationWhenTooBig
        { get; set; }
        public bool SigFigs { get; set; }

        /// <summary>
        /// The parameter order here differs from DecimalDisplayOptionsFactory.Create, which
        /// reorders its own arguments to match this list.
        /// </summary>
        public DecimalDisplayOptions(int decimalPlaces, bool commas, bool trailingZeroes, double complexRoundoffTolerance, int maxDigitsForDecimal, int maxDigitsForExact, int minPowerOfTenForDecimal, bool sigFigs, bool engineeringNotationInsteadOfScientific)
        {
            DecimalPlaces = decimalPlaces;
            Commas = commas;
            TrailingZeroes = trailingZeroes;
            ComplexRoundoffTolerance = complexRoundoffTolerance;
            MaxDigitsForDecimal = maxDigitsForDecimal;
            MaxDigitsForExact = maxDigitsForExact;
            MinPowerOfTenForDecimal = minPowerOfTenForDecimal;
            SigFigs = sigFigs;
            EngineeringNotationWhenTooBig = engineeringNotationInsteadOfScientific;
        }

        public DecimalDisplayOptions(DecimalDisplayOptions cloneMe) : this(cloneMe.DecimalPlaces, cloneMe.Commas, cloneMe.TrailingZeroes, cloneMe.ComplexRoundoffTolerance, cloneMe.MaxDigitsForDecimal, cloneMe.MaxDigitsForExact, cloneMe.MinPowerOfTenForDecimal, cloneMe.SigFigs, cloneMe.EngineeringNotationWhenTooBig)
        {

        }
    }
}

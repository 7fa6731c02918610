/*
 * Maps each VarianceType to the divisor used in variance and to a lowercase label.
 */
using Zenmerio.Common.Debugging;
using System;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
    static class VarianceTypeAdditions
    {
        /// <summary>
        /// Raw divides by 1, Sample by n - 1 and Population by n. For example, a sample of 5 gives
        /// 4, while a sample of 1 gives 0. Any other value throws BreakingException.
        /// </summary>
        public static int Denominator(this VarianceType type, int sampleSize)
        {
            int denominator;

            switch(type)
            {
                case VarianceType.Raw:
                    denominator = 1;
                    break;
                case VarianceType.Sample:
                    denominator = sampleSize - 1;
                    break;
                case VarianceType.Population:
                    denominator = sampleSize;
                    break;
                default:
                    throw new BreakingException();
            }

            return denominator;
        }

        /// <summary>
        /// Lowercases the enum name, so Sample becomes "sample", or "(sample)" when parens is true.
        /// </summary>
        public static string ToHumanReadableString
            (this VarianceType type, bool parens)
        {
            string underlyingType = type.ToString().ToLowerInvariant();
            string typeString;

            if (parens)
                typeString = "(" + underlyingType + ")";
            else
                typeString = underlyingType;

            return typeString;
        }
    }
}

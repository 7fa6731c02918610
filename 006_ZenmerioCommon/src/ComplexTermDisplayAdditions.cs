using System.Numerics;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Common
{
    public static partial class ComplexAdditions
    {
        /// <summary>
        /// A term of a sum: the coefficient before the factor, e.g. "+2x^2", "-x", "+(1+2i)t" or
        /// "+3" for an empty factor. A zero coefficient gives "", so the term is left out; the plus
        /// sign is written only when asked for.
        /// </summary>
        public static string TermDisplayString(Complex coefficient, string factor, bool showPlusSign)
        {
            var options = DecimalDisplayOptionsFactory.GenericForUser;
            if (coefficient == Complex.Zero)
            {
                return "";
            }
            if (coefficient.Imaginary == 0 && factor == "")
            {
                var sign = showPlusSign && coefficient.Real > 0 ? "+" : "";
                return sign + coefficient.Real.DisplayString(options);
            }
            if (coefficient.Imaginary == 0)
            {
                return coefficient.Real.TermDisplayString(options, factor, showPlusSign);
            }
            if (coefficient.Real == 0)
            {
                return coefficient.Imaginary.TermDisplayString(options, "i" + factor, showPlusSign);
            }
            return (showPlusSign ? "+" : "") + "(" + coefficient.DisplayString(options) + ")" + factor;
        }
    }
}

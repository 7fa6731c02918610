/*
 * Maps a polynomial degree to the name shown for it.
 */
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Contexts
{
    public static class PolynomialSolverStrings
    {
        public static string PolynomialDegreeName(int degree, bool withWordPolynomial)
        {
            switch (degree)
            {
                case 0: return "Constant";
                case 1: return "Linear";
                case 2: return "Quadratic";
                case 3: return "Cubic";
                case 4: return "Quartic";
                case 5: return "Quintic";
                // Any degree outside 0 to 5, negatives included, is built from the number,
                // IntAdditions.NthSuffix and " degree", with " polynomial" added when
                // withWordPolynomial is set; the flag has no effect on 0 to 5.
                default:
                    var suffix = IntAdditions.NthSuffix(degree);
                    var wordPart = withWordPolynomial ? " degree polynomial" : " degree";
                    var result = degree + suffix + wordPart;
                    return result;
            }
        }
    }
}

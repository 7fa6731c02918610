/*
 * Turns a polynomial degree into an English label. Degrees 0 to 5 map to fixed words, and any
 * other degree, negative ones included, is built from the number, its NthSuffix and the word
 * "degree".
 */
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
    internal static class PolynomialNames
    {
        public static string PolynomialDegreeName(int degree, bool withWordPolynomial)
        {
            switch (degree)
            {
                case 0:
                    return "Constant";
                case 1:
                    return "Linear";
                case 2:
                    return "Quadratic";
                case 3:
                    return "Cubic";
                case 4:
                    return "Quartic";
                case 5:
                    return "Quintic";
                // withWordPolynomial only matters here. For example, degree 7 with true gives "7",
                // then NthSuffix(7), then " degree polynomial", while degree 2 gives "Quadratic"
                // whatever the flag.
                default:
                    {
                        string suffix = IntAdditions.NthSuffix(degree);
                        string b = withWordPolynomial ? " degree polynomial" : " degree";
                        return string.Concat(degree, suffix, b);
                    }
            }
        }
    }
}

/*
 * How a user equation is applied: plain, or as a summation, Riemann sum, trapezoid or Simpson
 * approximation.
 */
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    public enum UserEquationFunctionType
    {
        Plain,
        Summation,
        RiemannSum,
        Trapezoid,
        Simpson
    }
}

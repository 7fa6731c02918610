/*
 * Offers three calculator modes: Calculator (0), Matrices (1) and Calculus (2).
 */
#region Using directives


#endregion

namespace Zenmerio.Calculator.Core
{
    public enum CalculatorMode
    {
        Calculator,
        Matrices,
        Calculus
    }
}

/*
 * Lists the single name defined for systems of equations, held in a public static array that is
 * not read-only.
 */
namespace Zenmerio.Calculator.Core
{
    public static class SystemOfEquationsStringConstants
    {
        public static string[] AllSystemNames = { "A" };
    }
}

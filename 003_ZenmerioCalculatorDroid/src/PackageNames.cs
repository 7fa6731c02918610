/*
 * Builds three Android package names at compile time by joining one shared prefix to a suffix for
 * each app. Only the joined names are public.
 */
namespace Zenmerio.Calculator.Droid
{
    public static class PackageNames
    {
        private const string _Prefix = "com.zenmerio.";

        private const string CalculatorSuffix = "freegraphingcalculator";
        /// <summary>
        /// Resolves to "com.zenmerio.freegraphingcalculator".
        /// </summary>
        public const string Calculator = _Prefix + CalculatorSuffix;

        private const string TriangleSolverSuffix = "trianglesolver";
        /// <summary>
        /// Joined the same way as Calculator, from the prefix and this suffix.
        /// </summary>
        public const string TriangleSolver = _Prefix + TriangleSolverSuffix;

        private const string DaysBetweenDatesSuffix = "daysbetweendates";
        public const string DaysBetweenDates = _Prefix + DaysBetweenDatesSuffix;
    }
}

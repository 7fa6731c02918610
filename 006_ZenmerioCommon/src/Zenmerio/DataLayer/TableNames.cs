/*
 * Names every calculator table and splits them into global and local sets. IsGlobalTableName marks
 * four names as global, and LocalCalculatorTableNames filters the full list of eleven down to the
 * rest.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.DataLayer
{
    public static class TableNames
    {
        public const string Settings = "userSettings";
        public const string UserEquations = "UserEquation";
        public const string GuessMyFunctionGame = "GuessMyFunctionGame";
        public const string ConverterQuantities = "ConverterQuantities";
        public const string MyUnits = "MyUnits";
        public const string Stats = "Stats";
        public const string Calculator = "Calculator";
        public const string TablesTable = "Tables";
        public const string ExchangeRates = "ExchangeRates";
        public const string GlobalSettings = "GlobalSettings";
        public const string OldMisc = "Misc";

        /// <summary>
        /// Matching is exact and case-sensitive, and a null name reaches the default branch and
        /// returns false.
        /// </summary>
        public static bool IsGlobalTableName(string name)
		{
			switch (name)
			{
				case GlobalSettings:
					return true;
				case OldMisc:
					return true;
				case ExchangeRates:
					return true;
				case MyUnits:
					return true;
				default:
					return false;
			}
		}

		public static IEnumerable<string> AllCalculatorTableNames()
		{
			yield return Settings;
			yield return UserEquations;
			yield return GuessMyFunctionGame;
			yield return ConverterQuantities;
			yield return MyUnits;
			yield return Stats;
			yield return Calculator;
			yield return TablesTable;
			yield return ExchangeRates;
			yield return GlobalSettings;
			yield return OldMisc;
		}

		/// <summary>
		/// Yields seven names in order: userSettings, UserEquation, GuessMyFunctionGame,
		/// ConverterQuantities, Stats, Calculator and Tables. A new constant appears here only once
		/// it is added to AllCalculatorTableNames.
		/// </summary>
		public static IEnumerable<string> LocalCalculatorTableNames()
		{
			return AllCalculatorTableNames().Where(name => !IsGlobalTableName(name));
		}

    }
}

/*
 * Shared names of SQLite tables, columns, row keys and the save file, kept as constants so every
 * read and write uses the same text.
 */
namespace Zenmerio.Calculator.Core
{
	/**
	 * Table, column and key names used in the SQLite databases.
	 */
	public static class SQLiteStrings
	{
		/// <summary>
		/// Changing any of these values makes the code look for tables, columns or rows under names
		/// that data already saved does not use.
		/// </summary>
		public const string UserEquationsTableName = "UserEquation";
		public const string MiscTableName = "Misc";
		public const string GuessMyFunctionGameTableName = "GuessMyFunctionGame";
		public const string MiscKeyColumnName = "key";
		public const string MiscValueColumnName = "value";
		/// <summary>
		/// Name of the database file itself, not of a table.
		/// </summary>
		public const string SaveFilename = "foodknufflebar.db";
		public const string ConverterQuantitiesTableName = "ConverterQuantities";
		public const string LeftUnitName = "leftunit";
		public const string RightUnitName = "rightunit";
		public const string SelectedQuantityKey = "UnitConverterSelectedQuantity";
		public const string ExchangeRatesKey = "ExchangeRates";
		public const string ExchangeRatesUpdateKey = "ExchangeRatesLastUpdate";
		public const string NameName = "Name";
		public const string DescriptionName = "Description";
		public const string SequenceName = "Sequence";
		public const string PagesTableName = "Page";
		public const string PageCategoryName = "PageCategoryID";
		public const string HtmlName = "Html";
		public const string SubjectTableName = "PageCategory";
		public const string ParentIDName = "ParentID";
		public const string StatsTableName = "Stats";
	}
}

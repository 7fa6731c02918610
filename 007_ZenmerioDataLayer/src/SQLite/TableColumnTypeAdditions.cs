/*
 * Maps each column type to the SQLite type text used in table creation SQL.
 */
namespace Zenmerio.DataLayer.SQLite
{
	public static class TableColumnTypeAdditions
	{
		public static string ColumnCreationString(this TableColumnType This)
		{
			// These are the types that SQLite recognizes, see https://www.sqlite.org/datatype3.html
			switch (This)
			{
				case TableColumnType.IntegerPrimaryKeyType:
					return "INTEGER NOT NULL PRIMARY KEY";
				case TableColumnType.BooleanType:
					return "NUMERIC";
				// Float and double both map to REAL.
				case TableColumnType.FloatType:
				case TableColumnType.DoubleType:
					return "REAL";
				case TableColumnType.StringType:
					return "NVARCHAR(50)";
				case TableColumnType.IntegerType:
					return "INT";
				// Any type not listed falls back to the same text type as StringType.
				default:
					return "NVARCHAR(50)";
			}
		}
	}
}

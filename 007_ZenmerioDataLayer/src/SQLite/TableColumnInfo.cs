/*
 * Pairs a column name with its type and renders the two as that column's part of a table creation
 * statement.
 */
namespace Zenmerio.DataLayer.SQLite
{
	public class TableColumnInfo
	{
		public TableColumnInfo(string name, TableColumnType type)
		{
			ColumnName = name;
			ColumnType = type;
		}

		public TableColumnType ColumnType { get; set; }
		public string ColumnName { get; set; }

		/// <summary>
		/// Each access builds a new instance.
		/// </summary>
		public static TableColumnInfo IDColumnInfo
		{
			get
			{
				return new TableColumnInfo("ID", TableColumnType.IntegerPrimaryKeyType);
			}
		}
	}
	public static class TableColumnInfoAdditions
	{
		/// <summary>
		/// Example: Age with IntegerType gives Age INT.
		/// </summary>
		public static string ColumnCreationString(this TableColumnInfo This)
		{
			string returnValue = This.ColumnName;
			string typeString = TableColumnTypeAdditions.ColumnCreationString(This.ColumnType);
			returnValue = returnValue + " " + typeString;
			return returnValue;
		}
	}
}

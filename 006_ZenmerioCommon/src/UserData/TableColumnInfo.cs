/*
 * Describes a table column by name and SQLite column type, and builds that column's piece of a
 * CREATE TABLE column list.
 */
using TableColumnType = Zenmerio.DataLayer.SQLite.TableColumnType;

namespace Zenmerio.Common.UserData
{
    public class TableColumnInfo : ITableColumnInfo
    {
        public TableColumnType ColumnType { get; set; }
        public string ColumnName { get; set; }
        #region Interface Implementation
        public string GetColumnName()
        {
            return ColumnName;
        }
        public TableColumnType GetColumnType()
        {
            return ColumnType;
        }
        #endregion
        #region Construction
        public TableColumnInfo(string name, TableColumnType type)
        {
            ColumnName = name;
            ColumnType = type;
        }
        /// <summary>
        /// Creates a new instance on each access, unlike TableColumnInfos.Value, which is created
        /// once and shared.
        /// </summary>
        public static TableColumnInfo IDColumnInfo => new TableColumnInfo("ID", TableColumnType.IntegerPrimaryKeyType);
        #endregion
    }
    public static class TableColumnInfos
    {
        public static ITableColumnInfo Value { get; } = new TableColumnInfo("Value", TableColumnType.StringType);
    }
    public static class TableColumnInfoAdditions
    {
        /// <summary>
        /// Joins the column name and the type's creation text with one space; for IDColumnInfo this
        /// is "ID " followed by the text for IntegerPrimaryKeyType.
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

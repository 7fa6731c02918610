/*
 * Describes one table column by its name and SQLite column type.
 */
using TableColumnType = Zenmerio.DataLayer.SQLite.TableColumnType;

namespace Zenmerio.Common.UserData
{
    public interface ITableColumnInfo
    {
        string GetColumnName();
        TableColumnType GetColumnType();
    }
}

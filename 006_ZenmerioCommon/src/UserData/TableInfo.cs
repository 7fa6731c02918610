/*
 * Base description of a SQLite table: its name, plus columns, ID handling and table type supplied
 * by subclasses. From these it builds and runs the SQL that loads, clears and creates the table.
 */
using System.Collections.Generic;
using TableType = Zenmerio.DataLayer.SQLite.TableType;
using SQLitePCL;
using Zenmerio.DataLayer.SQLite;

namespace Zenmerio.Common.UserData
{
    public abstract class TableInfo<TId> : ITableInfo, IGetName
    {
        public string GetName()
        {
            return _Name;
        }

        public TableInfo(string name)
        {
            _Name = name;
        }

        protected string _Name { get; set; }
        public abstract IEnumerable<ITableColumnInfo> GetColumnInfo();
        public abstract TId GetDefaultId();
        public abstract bool IdIsDefault(TId id);
        public abstract TId SQlToTid(object sql);
        public abstract TableType GetTableType();
        public abstract void Accept(ITableInfoVisitor visitor);
        /// <summary>
        /// The name goes into the SQL text unquoted, so it must be a valid table identifier. For a
        /// table named Items this gives SELECT * FROM Items.
        /// </summary>
        public string GetLoadString()
        {
            string name = GetName();
            string str = "SELECT * FROM " + name;
            return str;
        }
        public abstract string GetColumnCreationString();
        public virtual string GetDeleteAllRowsString()
        {
            string name = GetName();
            string str = "DELETE FROM " + name;
            return str;
        }
        public virtual void DeleteAllRows(ISQLiteConnection connection)
        {
            string str = GetDeleteAllRowsString();
            SQLiteHelper.ExecuteSQLiteStatement(connection, str);
        }
        /// <summary>
        /// The subclass's column text sits between an opening parenthesis followed by a newline and
        /// a closing parenthesis. IF NOT EXISTS lets this run again against an existing table
        /// without error.
        /// </summary>
        public virtual string GetCreationString()
        {
            string name = GetName();
            string text = GetColumnCreationString();
            string str = "CREATE TABLE IF NOT EXISTS " + name + " ( \n" + text + ")";
            return str;
        }
        public virtual void CreateInDB(ISQLiteConnection connection)
        {
            string str = GetCreationString();
            SQLiteHelper.ExecuteSQLiteStatement(connection, str);
        }
    }
}

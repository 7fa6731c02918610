using System.Collections.Generic;
using SQLitePCL;

namespace Zenmerio.DataLayer.SQLite
{
    /// <summary>
    /// Common surface for tables, letting them be loaded, created and saved without knowing their
    /// entry type.
    /// </summary>
    public interface ITable
    {
        string GetName();

        void LoadExisting(SQLitePCL.ISQLiteConnection connection, string suffix);

        /// <summary>
        /// Set when the in-memory table may not hold every row stored in the database.
        /// </summary>
        bool CouldHaveUnloadedRows { get; set; }

        void Save(SQLitePCL.ISQLiteConnection connection);
        void Create(SQLitePCL.ISQLiteConnection connection);
        int RowCount();

        // What the table caches and stores of 006 ask of a table, whatever its entry type.
        ITable CloneTable();
        Dictionary<string, object> ToDictionary(bool recursively);
        void Load(Dictionary<string, object> loadMe, bool hard);
    }
}

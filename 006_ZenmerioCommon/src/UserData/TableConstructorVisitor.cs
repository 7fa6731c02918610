/*
 * Builds an empty table for a table description by double dispatch: the description's Accept calls
 * the matching Visit overload, which stores a DefaultTable or a KeyValueTable, and GetResult hands
 * it back, or null if no Visit ran.
 */
using ITable = Zenmerio.DataLayer.SQLite.ITable;

namespace Zenmerio.Common.UserData
{
    public class TableConstructorVisitor : ITableInfoVisitor
    {
        ITable _Result{get;set;}

        public TableConstructorVisitor ()
        {
        }

        #region implemented abstract members of TableInfoVisitor

        public void Visit<TId>(DefaultTableInfo<TId> info)
        {
            _Result = new DefaultTable <TId> (info);
        }
        public void Visit(KeyValueTableInfo info)
        {
            _Result = new KeyValueTable (info);
        }

        public ITable GetResult()
        {
            return _Result;
        }
        #endregion
    }
}

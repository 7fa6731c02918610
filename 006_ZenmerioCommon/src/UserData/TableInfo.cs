using System.Collections.Generic;
using TableType = Zenmerio.DataLayer.SQLite.TableType;

namespace Zenmerio.Common.UserData
{
    /// <summary>
    /// Subclasses decide the default TId, how to test for it, and how a raw SQL value converts to
    /// TId.
    /// </summary>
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
    }
}

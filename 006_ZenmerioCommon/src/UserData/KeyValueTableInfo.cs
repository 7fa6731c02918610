/*
 * Provides two ways to make key-value tables with fixed names, and the description every key-value
 * table uses: one value column, -1 as the unassigned integer ID, and a fixed column creation text.
 */
using System.Collections.Generic;
using TableType = Zenmerio.DataLayer.SQLite.TableType;


namespace Zenmerio.Common.UserData
{
    public static class KeyValueTables
    {

        public static KeyValueTable Empty()
        {
            // The table is made with the name "empty"; the other factory uses "never save this".
            return new KeyValueTable(new KeyValueTableInfo("empty"));
        }

        public static KeyValueTable CreateFree()
        {
            return new KeyValueTable(new KeyValueTableInfo("never save this"));
        }
    }

    public class KeyValueTableInfo: TableInfo<int>
    {
        public KeyValueTableInfo(string name)
            : base(name)
        {
        }

        public override TableType GetTableType()
        {
            return TableType.KeyValue;
        }

        public override IEnumerable<ITableColumnInfo> GetColumnInfo()
        {
            yield return TableColumnInfos.Value;
        }

        public override bool IdIsDefault(int id)
        {
            return id == -1;
        }

        public override int GetDefaultId()
        {
            return -1;
        }
        public override int SQlToTid(object sql)
        {
            // Any SQL value that cannot be parsed becomes the unassigned ID -1.
            return sql.TryParse(-1);
        }


        public override void Accept(ITableInfoVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override string GetColumnCreationString()
        {
            // SQLite column names ignore case, so "Key" and "Value" here match the lowercase key
            // and value used in the entry's statements.
            string returnValue = "ID INTEGER NOT NULL PRIMARY KEY," +
                "\n Key NVARCHAR(50),\n Value NVARCHAR(50)";
            return returnValue;
        }
    }
}

/*
 * Describes a key-value table of ID, Key and Value columns, in the order KeyValueTable reads them
 * back.
 */
namespace Zenmerio.DataLayer.SQLite
{
	public class KeyValueTableInfo : TableInfo
	{
		public KeyValueTableInfo(string name)
			: base(name)
		{
		}
		public override TableType GetTableType()
		{
			return TableType.KeyValue;
		}
		public override string GetColumnCreationString()
		{
			string returnValue = "ID INTEGER NOT NULL PRIMARY KEY," +
				"\n Key NVARCHAR(50),\n Value NVARCHAR(50)";
			return returnValue;
		}
	}
}

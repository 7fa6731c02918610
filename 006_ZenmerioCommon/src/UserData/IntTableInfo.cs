/*
 * A default table description with integer IDs, where -1 marks an ID not yet assigned and any SQL
 * value that cannot be parsed becomes -1.
 */
namespace Zenmerio.Common.UserData
{
	public class IntTableInfo:DefaultTableInfo<int>
	{
		public IntTableInfo (string name, params TableColumnInfo[] columns): base (name, columns)
		{
		}

		public override int GetDefaultId ()
		{
			return -1;
		}

		public override bool IdIsDefault (int id)
		{
			return id == -1;
		}

		public override int SQlToTid (object sql)
		{
			return sql.TryParse (-1);
		}
	}
}

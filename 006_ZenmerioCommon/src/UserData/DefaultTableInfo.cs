using System.Collections.Generic;
using System.Linq;
using TableType = Zenmerio.DataLayer.SQLite.TableType;

namespace Zenmerio.Common.UserData
{
	/// <summary>
	/// Column list comes from the constructor; the table type is always Default.
	/// </summary>
	public abstract class DefaultTableInfo<TId>: TableInfo<TId>
	{
		public override TableType GetTableType()
		{
			return TableType.Default;
		}

		public override IEnumerable<ITableColumnInfo> GetColumnInfo()
		{
			return Columns;
		}

		public List<TableColumnInfo> Columns { get; set; }

		public DefaultTableInfo (string name, params TableColumnInfo[] columns): base (name)
		{
			Columns = columns.ToList ();
		}


		public override void Accept (ITableInfoVisitor visitor)
		{
			visitor.Visit (this);
		}
	}
}

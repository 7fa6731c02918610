/*
 * Describes a default table as a name plus an ordered list of value columns. It builds the column
 * part of the table creation text, with a fixed integer ID primary key and a key column placed
 * before the value columns.
 */
using System.Collections.Generic;
using System.Linq;
using TableType = Zenmerio.DataLayer.SQLite.TableType;

namespace Zenmerio.Common.UserData
{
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

		public override string GetColumnCreationString()
		{
			var columns = Columns;
			// Example with columns a and b: "ID INTEGER NOT NULL PRIMARY KEY,\nkey
			// NVARCHAR(50),\n" followed by a's text, ",\n" and b's text. The first-flag puts
			// commas only between value columns.
			string returnValue = "ID INTEGER NOT NULL PRIMARY KEY," +
				"\nkey NVARCHAR(50),\n";

			bool first = true;
			foreach (var column in columns)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					returnValue += ",\n";
				}
				var string2 = column.ColumnCreationString();
				returnValue += string2;
			}
			return returnValue;
		}
	}
}

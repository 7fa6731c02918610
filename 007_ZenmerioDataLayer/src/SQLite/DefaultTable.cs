/*
 * Holds rows made of an ID, a key and named extra columns; each row's extra values are loaded into
 * a dictionary keyed by the column names from the table's DefaultTableInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLitePCL;

namespace Zenmerio.DataLayer.SQLite
{
	public class DefaultTable : Table<Dictionary<string, object>, DefaultTableEntry>
	{
		public DefaultTable(DefaultTableInfo info)
			: base(info)
		{
		}

		protected DefaultTableInfo GetDefaultTableInfo()
		{
			TableInfo returnValue = this.TableInfo;
			return returnValue as DefaultTableInfo;
		}

		/// <summary>
		/// Columns 0 and 1 are the ID and the key, and column i+2 is stored under the name of info
		/// column i. Example: a five-column row with two info columns parses min(2, 3) = 2 values
		/// and ignores column 4. A row with two or fewer columns gives null.
		/// </summary>
		public override DefaultTableEntry LoadEntryFromStatement(ISQLiteStatement statement)
		{
			//create an entry for one named value
			var statementColumnCount = statement.ColumnCount;
			DefaultTableEntry returnValue = null;
			if (statementColumnCount > 2)
			{
				DefaultTableInfo info = GetDefaultTableInfo();
				var infoColumns = info.Columns;
				var numberOfInfoColumns = infoColumns.Count;
				int columnsToParse = Math.Min(numberOfInfoColumns, statementColumnCount - 2);

				var keyObject = statement[0];
				var keyValueObject = statement[1];

				var aID = System.Convert.ToInt32(keyObject);
				var key = (string)keyValueObject;

				var otherValues = new Dictionary<string, object>();

				for (int i = 0; i < columnsToParse; i++)
				{
					var statementValue = statement[i + 2];
					var infoColumn = infoColumns[i];
					var infoColumnName = infoColumn.ColumnName;
					otherValues[infoColumnName] = statementValue;
				}

				returnValue = new DefaultTableEntry(key, otherValues, aID, SyncState.Clean);
			}
			else
			{
				returnValue = null;
			}
			return returnValue;
		}

		/// <summary>
		/// A key that is not loaded throws KeyNotFoundException instead of returning null.
		/// </summary>
		public DefaultTableEntry this[string key]
		{
			get
			{
				var part = this.Entries[key];
				var value = part;
				return value;
			}
		}

	}
}

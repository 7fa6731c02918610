/*
 * A table whose rows each hold a dictionary of named column values under a string key, plus the
 * entry class for those rows. DefaultTable reads rows from SQLite in the order ID, key, then the
 * DefaultTableInfo columns in their listed order. DefaultTableEntry keeps its value as a
 * GenericAttribute and converts it to and from a dictionary for SQLite. Its insert and update
 * statements are built from the same Columns list and bound by position in BindSQLiteStatement, so
 * the order of columns in the SQL text and in the binding must stay the same.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using Newtonsoft.Json;
using SyncState = Zenmerio.DataLayer.SQLite.SyncState;
using ITable = Zenmerio.DataLayer.SQLite.ITable;
using SQLitePCL;

namespace Zenmerio.Common.UserData
{

	public class DefaultTable<TId>: Table<Dictionary<string, object>,DefaultTableEntry<TId>, TId>
	{
		/// <summary>
		/// The copy shares the original's table info but makes a new entry for every row through
		/// the entry copy constructor, so the two tables hold separate entry objects.
		/// </summary>
		public DefaultTable(DefaultTable<TId> other): this(other.DefaultTableInfo())
		{
			var otherEntries = other.Entries;
			foreach (var key in otherEntries.Keys)
			{
				var attribute = otherEntries[key];
				var otherEntry = new DefaultTableEntry<TId>(attribute);
				Entries[key] = otherEntry;
			}
		}

		public override ITable CloneTable()
		{
			var clone = new DefaultTable<TId>(this);
			return clone;
		}

		public DefaultTableInfo<TId> DefaultTableInfo(){
			return this.TableInfo as DefaultTableInfo<TId>;
		}





		public void DebugLogMe ()
		{
			
			CommonDebug.Indent ();
			// Each entry logs its own payload between one Indent and one Outdent.
			foreach (DefaultTableEntry<TId> entry in this.Entries.SafeSelect (n => n.Value)) {
				entry.DebugLogMe ();
			}
			CommonDebug.Outdent ();
		}




		public DefaultTable(DefaultTableInfo<TId> info) :base(info)
		{
		}

		public DefaultTableInfo<TId> GetDefaultTableInfo()
		{
			return this.TableInfo as DefaultTableInfo<TId>;
		}

		public DefaultTableEntry<TId> this[string key]
		{
			get{
				return this.Entries [key];
			}
		}

		public void SetDictionary(Dictionary<string, object> value, string key)
		{
			var attribute = GenericAttributes.Wrap(value);
			SetValue(key,attribute);
		}

		public override DefaultTableEntry<TId> LoadEntryFromStatement(ISQLiteStatement statement)
		{
			//create an entry for one named value
			var statementColumnCount = statement.ColumnCount;
			DefaultTableEntry<TId> returnValue = null;
			// A row with two columns or fewer has no value columns and gives a null entry.
			if (statementColumnCount > 2)
			{
				DefaultTableInfo<TId> info = GetDefaultTableInfo();
				var infoColumns = info.Columns;
				var numberOfInfoColumns = infoColumns.Count;
				// Example: a 5-column statement with 4 info columns gives min(4, 3) = 3. Statement
				// columns 2 to 4 are stored under the first three column names, and the fourth
				// column is left out of the dictionary.
				int columnsToParse = Math.Min(numberOfInfoColumns, statementColumnCount - 2);

				var keyObject = statement[0];
				var keyValueObject = statement[1];

				var aID = info.SQlToTid(keyObject);
				// The key column is cast straight to string. A null value gives a null key, and a
				// value of any other type throws InvalidCastException.
				var key = (string)keyValueObject;

				var otherValues = new Dictionary<string, object>();

				for (int i = 0; i < columnsToParse; i++)
				{
					var statementValue = statement[i + 2];
					var infoColumn = infoColumns[i];
					var infoColumnName = infoColumn.ColumnName;
					otherValues[infoColumnName] = statementValue;
				}

				// Rows read from the database start as Clean, so Save skips them until SetValue
				// marks them Dirty.
				returnValue = new DefaultTableEntry<TId>(key, otherValues, aID, SyncState.Clean);
			}
			else
			{
				returnValue = null;
			}
			return returnValue;
		}







	}

	public class DefaultTableEntry<TId>: TableEntry<Dictionary<string, object>, TId>, IDefaultTableEntry
	{
		public DefaultTableEntry()
		{
		}

		public DefaultTableEntry(DefaultTableEntry<TId> other)
		{
			ID = other.ID;
			this.SyncState = other.SyncState;
			Key = other.Key;
			// The copy's payload comes from CloneAttribute instead of taking the other entry's
			// reference.
			var payload = other.Payload.CloneAttribute();
			Payload = payload;
		}

		public DefaultTableEntry(string key, Dictionary<string, object> payload, TId id, SyncState state = SyncState.New) : base(key, payload, id, state)
		{
		}

		public void DebugLogMe()
		{
			var payload = Payload;
			if (payload == null)
			{
				return;
			}
			ITreeDescriptionAdditions.ToStringTree<GenericAttribute>(payload, null, "", false, null);
		}

		public override string ToString()
		{
			// No separator is placed between the ID and "key:". Example: ID 7 and key "color"
			// start with "7key:color ".
			var result = ID.ToString() + "key:" + Key.ToString() + " ";
			var payload = Payload;
			result = result + payload;
			var dictionary = payload as DictionaryAttribute;
			if (dictionary != null)
			{
				foreach (var pair in dictionary.Payload)
				{
					// Each pair from a dictionary payload is added on its own line after the
					// payload's own text.
					result = result + "  (" + pair.Key + ", " + pair.Value.ToNonAttributeObjectRecursively(false) + ")\n";
				}
			}
			return result;
		}

		public override Dictionary<string, object> OldSQLiteGetter(GenericAttribute payload)
		{
			// The older getter converts the whole payload with
			// ToNonAttributeObjectRecursively(true). A result that is not a dictionary becomes
			// null.
			return payload.ToNonAttributeObjectRecursively(true) as Dictionary<string, object>;
		}

		public override Dictionary<string, object> SQLiteGetter(GenericAttribute payload)
		{
			var dictionary = payload as DictionaryAttribute;
			// A payload that is not a DictionaryAttribute reaches ToDictionary as null.
			return DictionaryAttributeAdditions.ToDictionary(dictionary, true, false);
		}

		public override GenericAttribute SQLiteSetter(Dictionary<string, object> payload)
		{
			return GenericAttributes.Wrap(payload);
		}

		public override Dictionary<string, object> GetPayloadDictionary()
		{
			return SQLitePayload;
		}

		public object this[string key]
		{
			get{
				return SQLitePayload[key];
			}
		}

		public string StringForKey(string key)
		{
			return this[key] as string;
		}

		public override TOutput Accept<TOutput>(ITableEntryVisitor<TOutput> visitor)
		{
			IDefaultTableEntry entry = this;
			return visitor.Visit(entry);
		}

		public override string EncodePayload()
		{
			return JsonConvert.SerializeObject(SQLitePayload);
		}

		/// <summary>
		/// Parameter indexes start at 1. On insert, index 1 takes the key and columns start at 2.
		/// On update, columns start at 1 and the ID takes the last index.
		/// </summary>
		public void BindSQLiteStatement(ISQLiteStatement statement,
										IEnumerable<TableColumnInfo> columns,
										bool isInsert)
		{
			// Example with columns a and b: an insert binds the key to 1, a to 2 and b to 3, and
			// an update binds a to 1, b to 2 and the ID to 3.
			int index = 1;
			if (isInsert)
			{
				string key = Key;
				statement.Bind(1, key);
				++index;
			}
			Dictionary<string, object> payload = SQLitePayload;
			foreach (TableColumnInfo info in columns)
			{
				string name = info.ColumnName;

				object value = null;
				// A column missing from the payload, or a null payload, binds null for that
				// parameter, so the index still advances and the later columns stay aligned.
				payload?.TryGetValue(name, out value);

				statement.Bind(index, value);
				++index;
			}
			if (!isInsert)
			{
				statement.Bind(index, ID);
			}
		}

		public override ISQLiteStatement InsertIntoDBStatement(ISQLiteConnection connection, TableInfo<TId> info)
		{
			// The info must be a DefaultTableInfo. Otherwise the as-cast gives null and reading
			// Columns throws.
			DefaultTableInfo<TId> defaultInfo = info as DefaultTableInfo<TId>;
			List<TableColumnInfo> columns = defaultInfo.Columns;

			string columnNamesWithoutID = ListAdditions.ToCommaSeparatedList(columns,
				(TableColumnInfo columnInfo) => columnInfo.ColumnName);

			string columnAssignments = ListAdditions.ToCommaSeparatedList(columns,
				(TableColumnInfo columnInfo) => "@" + columnInfo.ColumnName);

			string name = info.GetName();

			// Example: "INSERT INTO t(key, a, b) VALUES (@key, @a, @b);". SQLite numbers named
			// parameters in the order they first appear, so the positional binds 1, 2, 3 reach
			// @key, @a and @b.
			string queryStr = "INSERT INTO " + name + "(key, " + columnNamesWithoutID + ") \nVALUES " +
						"(@key, " + columnAssignments + ");";

			ISQLiteStatement statement = connection.Prepare(queryStr);
			BindSQLiteStatement(statement, columns, true);
			return statement;
		}

		public override ISQLiteStatement ReplaceInDBStatement(ISQLiteConnection connection, TableInfo<TId> info)
		{
			DefaultTableInfo<TId> defaultInfo = info as DefaultTableInfo<TId>;
			List<TableColumnInfo> columns = defaultInfo.Columns;
			string table = defaultInfo.GetName();
			string columnNameAssignments = ListAdditions.ToCommaSeparatedList(columns, (TableColumnInfo columnInfo) =>
																			  columnInfo.ColumnName + "=?");


			// Example: columns a and b give "UPDATE t SET a=?, b=? WHERE ID = ?", the ID bound last.
			string queryStr = "UPDATE " + table + " " +
				"SET " + columnNameAssignments +
				" WHERE ID = ?";

			ISQLiteStatement statement = connection.Prepare(queryStr);
			BindSQLiteStatement(statement, columns, false);
			return statement;
		}

		public override void LoadFilePayload(object payload)
		{
			try
			{
				// If wrapping throws, the exception goes to ExceptionAdditions.HandleViaOS and the
				// payload keeps its previous value.
				var payloadData = GenericAttributes.Wrap(payload);
				Payload = payloadData;
			}
			catch (Exception exception)
			{
				ExceptionAdditions.HandleViaOS(exception);
			}
		}
	}
}

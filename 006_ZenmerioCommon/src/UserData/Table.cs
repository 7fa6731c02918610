/*
 * A generic in-memory table backed by SQLite, with a dictionary of rows keyed by string. Each row
 * has a GenericAttribute payload and a sync state. SetValue and CreateNewEntry mark rows New or
 * Dirty and set HasDirtyRows. LoadExisting reads rows through the subclass's
 * LoadEntryFromStatement, and Save writes the New and Dirty rows in one transaction, then reads
 * back the IDs of inserted rows. SetValue, LoadExisting, Save and the snapshot helper lock the
 * Entries dictionary; the other members read it without a lock. Helper classes take row snapshots,
 * move rows in from a backup table and map column types to SQL type names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System.Data;
using SyncState = Zenmerio.DataLayer.SQLite.SyncState;
using TableColumnType = Zenmerio.DataLayer.SQLite.TableColumnType;
using ITable = Zenmerio.DataLayer.SQLite.ITable;
using SQLitePCL;
using Zenmerio.DataLayer.SQLite;


namespace Zenmerio.Common.UserData
{
	public abstract class Table<TSQLitePayload, TEntry, TId> : ITable where TEntry : TableEntry<TSQLitePayload, TId>, new()
	{
		public abstract ITable CloneTable();

		public void Clear()
		{
			Entries.Clear();
		}

		public void Visit(ITableAcceptor acceptor, object data)
		{
			acceptor.Accept<TSQLitePayload, TEntry, TId>(this, data);
		}

		public TId GetUnknownId()
		{
			return this.TableInfo.GetDefaultId();
		}

		public ITableInfo GetTableInfo()
		{
			return this.TableInfo;
		}

		public bool CouldHaveUnloadedRows { get; set; }

		public bool HasDirtyRows { get; set; }

		/// <summary>
		/// The cases are: a missing key with a null value does nothing. A missing key with a value
		/// creates a New row. An existing row with a value unequal under AttributesAreEqual is
		/// replaced, and a Clean row becomes Dirty while a New row stays New so it is still
		/// inserted. An equal value changes nothing.
		/// </summary>
		public void SetValue(string key, GenericAttribute value)
		{
			var entries = Entries;
			lock (entries)
			{
				TEntry entry;
				entries.TryGetValue(key, out entry);
				if (entry == null && value != null)
				{
					entry = CreateNewEntry(key);
					entry.Payload = value;
				}
				else if (entry != null)
				{
					var oldValue = entry.Payload;
					if (!GenericAttributeAdditions.AttributesAreEqual(value, oldValue, true))
					{
						entry.Payload = value;
						if (entry.SyncState != SyncState.New)
						{
							entry.SyncState = SyncState.Dirty;
						}
						HasDirtyRows = true;
					}
				}
			}
		}

		public Dictionary<string, TEntry> Entries { get; set; }

		public bool ContainsKey(string key)
		{
			return Entries.ContainsKey(key);
		}

		public int RowCount()
		{
			// A null Entries dictionary counts as zero rows.
			return Entries?.Count ?? 0;
		}

		public Table(TableInfo<TId> info)
		{
			this.TableInfo = info;
			Entries = new Dictionary<string, TEntry>();
			HasDirtyRows = false;
			// A new table assumes the database may hold rows, so the first LoadExisting queries
			// it.
			CouldHaveUnloadedRows = true;
		}

		public TableInfo<TId> TableInfo { get; set; }

		public virtual string GetName()
		{
			return this.TableInfo.GetName();
		}

		public virtual TSQLitePayload TryGetSQLitePayloadForKey(string key)
		{
			var entries = Entries;
			var result = default(TSQLitePayload);
			if (entries.ContainsKey(key))
			{
				result = entries[key].SQLitePayload;
			}
			return result;
		}

		public virtual TSQLitePayload TryGetOLDSQLitePayloadForKey(string key)
		{
			var entries = Entries;
			var result = default(TSQLitePayload);
			if (entries.ContainsKey(key))
			{
				result = entries[key].OldSQLitePayload;
			}
			return result;
		}

		public virtual GenericAttribute ValueForKey(string key)
		{
			var entries = Entries;
			GenericAttribute result = null;
			if (entries.ContainsKey(key))
			{
				result = entries[key].Payload;
			}
			return result;
		}

		public virtual GenericAttribute ValueForKey(string key, Func<GenericAttribute> onFailure)
		{
			var entries = Entries;
			GenericAttribute result = null;
			if (entries.ContainsKey(key))
			{
				result = entries[key].Payload;
			}
			if (result == null)
			{
				result = onFailure();
			}
			return result;
		}

		public Dictionary<string, object> ToDictionary(bool recursively)
		{
			var result = new Dictionary<string, object>();
			foreach (var entry in Entries.Values)
			{
				var key = entry.Key;
				var payload = entry.Payload;
				object value;
				if (recursively)
				{
					value = (payload != null) ? payload.ToNonAttributeObjectRecursively(false) : null;
				}
				else
				{
					value = (payload != null) ? payload.PayloadObject : null;
				}
				// Rows with a null key or value are left out of the result.
				if (key != null && value != null)
				{
					result[key] = value;
				}
			}
			return result;
		}

		public void Load(Dictionary<string, object> loadMe, bool hard)
		{
			// A hard load removes all rows first. A soft load keeps rows missing from loadMe and
			// overwrites matching rows through LoadFilePayload.
			if (hard)
			{
				Entries.Clear();
			}
			foreach (var pair in loadMe)
			{
				var key = pair.Key;
				var value = pair.Value;
				GetOrCreateEntry(key).LoadFilePayload(value);
			}
		}

		public TEntry CreateNewEntry(string key)
		{
			var entry = new TEntry();
			entry.Key = key;
			// A new row gets the table's default ID, for example -1 for integer tables, until Save
			// reads the real ID back.
			entry.ID = GetUnknownId();
			entry.SyncState = SyncState.New;
			Entries[key] = entry;
			HasDirtyRows = true;
			return entry;
		}

		public TEntry GetOrCreateEntry(string key)
		{
			TEntry entry;
			if (Entries.ContainsKey(key))
			{
				entry = Entries[key];
			}
			else
			{
				entry = CreateNewEntry(key);
			}
			return entry;
		}

		#region SQLite
		public abstract TEntry LoadEntryFromStatement(ISQLiteStatement statement);

		/// <summary>
		/// Sets the row from its SQLite form (the text of a key-value row, the columns of a
		/// default row), read through the entry's SQLiteSetter.
		/// </summary>
		public void UserSetValue(TSQLitePayload value, string key)
		{
			// A throwaway entry is used only for its SQLiteSetter, and the parsed attribute then
			// goes through SetValue like any other change.
			var attribute = new TEntry().SQLiteSetter(value);
			SetValue(key, attribute);
		}

		public virtual void LoadExisting(ISQLiteConnection connection, string suffix = "")
		{
			if (CouldHaveUnloadedRows)
			{
				var info = this.TableInfo;
				var command = info.GetLoadString();
				if (suffix.Length > 0)
				{
					// A non-empty suffix is added after a space. Such a load may have skipped
					// rows, so CouldHaveUnloadedRows stays true afterwards.
					command = command + " " + suffix;
				}
				lock (Entries)
				{
					using (var statement = connection.Prepare(command))
					{
						while (statement.Step() == SQLiteResult.ROW)
						{
							//create an entry for one named value
							var newEntry = LoadEntryFromStatement(statement);
							var key = newEntry.Key;
							// A loaded row replaces any in-memory entry with the same key,
							// including one with unsaved changes.
							Entries[key] = newEntry;
						}
					}
				}

				if (suffix == string.Empty) // we didn't limit
				{
					CouldHaveUnloadedRows = false;
				}
			}
		}

		public virtual void Create(ISQLiteConnection connection)
		{
			var info = this.TableInfo;
			info.CreateInDB(connection);
		}

		/// <summary>
		/// Writes the New rows (insert) and Dirty rows (update) in one transaction. Inserted rows
		/// then take the ID the database gave them, so a later update of the row finds it. If the
		/// transaction rolls back, the rows are New or Dirty again and the table stays dirty, so
		/// the next Save writes them.
		/// </summary>
		public void Save(ISQLiteConnection connection)
		{
			if (connection == null)
			{
				return;
			}
			if (HasDirtyRows)
			{
				var info = this.TableInfo;
				List<ISQLiteStatement> statements = new List<ISQLiteStatement>();
				List<TEntry> insertedEntries = new List<TEntry>();
				List<TEntry> updatedEntries = new List<TEntry>();
				lock (Entries)
				{
					var changedEntries = Entries
					.Select((pair) => pair.Value)
					.Where((entry) => entry.SyncState == SyncState.Dirty || entry.SyncState == SyncState.New)
					.ToList();
					foreach (var entry in changedEntries)
					{
						// Entries are sorted by state before the statement is built. An entry
						// whose statement comes back null still counts as inserted or updated.
						if (entry.SyncState == SyncState.New)
						{
							insertedEntries.Add(entry);
						}
						else
						{
							updatedEntries.Add(entry);
						}
						var statement = entry.UpdateDBStatement(connection, info);
						if (statement != null)
						{
							statements.Add(statement);
						}
					}
				}

				if (!SQLiteHelper.ExecuteTransaction(connection, statements))
				{
					insertedEntries.ForEach((entry) => entry.SyncState = SyncState.New);
					updatedEntries.ForEach((entry) => entry.SyncState = SyncState.Dirty);
					return;
				}
				foreach (var entry in insertedEntries)
				{
					// MAX(ID) is used so that, when several rows share the key, the newest one
					// gives the ID.
					using (var idStatement = connection.Prepare("SELECT MAX(ID) FROM " + info.GetName() + " WHERE key = ?"))
					{
						idStatement.Bind(1, entry.Key);
						if (idStatement.Step() == SQLiteResult.ROW)
						{
							entry.ID = info.SQlToTid(idStatement[0]);
						}
					}
				}
				// The flag is cleared only when the transaction did not roll back.
				HasDirtyRows = false;
			}
		}
		#endregion
	}

	public static class TableAdditions
	{
		public static IEnumerable<TEntry> GetEntriesEnumerable<TSQLitePayload, TEntry, TId>(this Table<TSQLitePayload, TEntry, TId> This) where 
		TEntry : TableEntry<TSQLitePayload, TId>, new()
		{

            // The lock covers copying the rows, so callers enumerate a snapshot.
            var aTableDict = This.Entries;
            lock (aTableDict)
            {
                // The list is built inside the lock, so the returned list does not change with
                // later edits to the table.
                var array = aTableDict.Select(pair => pair.Value).ToList();
                return array;
            }
		}

		public static void MergeValues<TSQLitePayload, TEntry, TId>(this Table<TSQLitePayload, TEntry, TId> table, Func<Table<TSQLitePayload, TEntry, TId>> getBackupTable , params string[] keys) where 
		TEntry : TableEntry<TSQLitePayload, TId>, new()
		{
            Table<TSQLitePayload, TEntry, TId> backupTable = null;
            
            // The backup table is fetched at most once, and only when a requested key is missing
            // here. Keys that are missing from both tables are skipped.
            foreach (var key in keys)
			{
				if (table.ContainsKey(key) == false)
				{
                    backupTable = backupTable ?? getBackupTable();
                    if (backupTable.ContainsKey(key))
					{
                        // remeber to .remove from the backup table
                        // so that when loading from different tables
                        // one item is not loaded in two different tables
                        // and then overwritten when refreshed
                        var backupEntry = backupTable.Entries[key];
                        table.Entries[key] = backupEntry;
                        backupTable.Entries.Remove (key);
					}
				}
			}
		}

	}


	

	public static class TableColumnTypeAdditions
	{
		public static string ColumnCreationString (this TableColumnType This)
		{
			switch (This) 
			{
			case TableColumnType.IntegerPrimaryKeyType:
				return "INTEGER NOT NULL PRIMARY KEY";
			case TableColumnType.BooleanType:
				return "NUMERIC";
			case TableColumnType.FloatType:
			case TableColumnType.DoubleType:
				return "REAL";
			case TableColumnType.StringType:
				return "NVARCHAR(50)";
			case TableColumnType.IntegerType:
				return "INT";
			}
			// Any column type not listed falls back to NVARCHAR(50).
			return "NVARCHAR(50)";
		}
	}
}

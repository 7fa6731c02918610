/*
 * Keeps an in-memory copy of a table's rows keyed by string, tracks which rows are new or changed,
 * and writes them to SQLite. LoadExisting fills Entries from the database, UserSetValue changes
 * them and sets HasDirtyRows, and Save collects the statement of each New or Dirty entry and runs
 * them all in one transaction. Subclasses supply LoadEntryFromStatement to turn one result row
 * into an entry. UserSetValue, LoadExisting and Save lock the Entries dictionary itself while they
 * use it.
 */
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using SQLitePCL;
using System;
using System.Linq;

namespace Zenmerio.DataLayer.SQLite
{
	public abstract class Table<TPayload, TEntry> : ITable
		where TEntry : TableEntry<TPayload>, new()
	{
		public bool CouldHaveUnloadedRows { get; set; }
		public bool HasDirtyRows { get; set; }

		public abstract TEntry LoadEntryFromStatement(ISQLiteStatement statement);
		public Table(TableInfo info)
		{
			this.TableInfo = info;
			Entries = new Dictionary<string, TEntry>();
			HasDirtyRows = false;
			CouldHaveUnloadedRows = true;
		}
		public void UserSetValue(TPayload value, string key)
		{
			lock (Entries)
			{
				TEntry existingPair;
				Entries.TryGetValue(key, out existingPair);

				// A new key gets ID -1 and the New state. An existing key becomes Dirty only when
				// its value actually changes and its row is already in the database.
				if (existingPair == null)
				{
					existingPair = new TEntry { Key = key, ID = -1, Payload = value, SyncState = SyncState.New };
					Entries[key] = existingPair;
					HasDirtyRows = true;
				}
				else
				{
					var oldValue = existingPair.Payload;
					// Default equality is reference equality for class payloads such as the
					// dictionaries of DefaultTable, so a new payload object always counts as a
					// change.
					if (!EqualityComparer<TPayload>.Default.Equals(value, oldValue))
					{
						existingPair.Payload = value;
						// A row not inserted yet stays New, so Save still inserts it.
						if (existingPair.SyncState != SyncState.New)
						{
							existingPair.SyncState = SyncState.Dirty;
						}
						HasDirtyRows = true;
					}
				}
			}
		}

		public Dictionary<string, TEntry> Entries { get; set; }

		public int RowCount()
		{
			return Entries?.Count ?? 0;
		}

		public TableInfo TableInfo { get; set; }

		public virtual void LoadExisting(ISQLiteConnection connection, string suffix = "")
		{
			// Once an unfiltered load has run, later calls return at once, so rows written to the
			// database afterwards are not read again.
			if (CouldHaveUnloadedRows)
			{
				var info = this.TableInfo;
				var command = info.GetLoadString();
				// The suffix is appended to the load SQL; rows read replace in-memory entries with
				// the same key, including changes not yet saved.
				if (suffix.Length > 0)
				{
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
		public virtual void DeleteAllRows(ISQLiteConnection connection)
		{
			var info = this.TableInfo;
			info.DeleteAllRows(connection);
		}
		public virtual void ClearThenSaveAllRows(ISQLiteConnection connection, bool nullConnectionOK = false)
		{
			// With no connection, entries are cleared only when nullConnectionOK is set, and
			// otherwise nothing happens. With a connection, all database rows are deleted and
			// every entry is marked New, so Save writes the whole in-memory set back.
			if (connection == null)
			{
				if (nullConnectionOK)
				{
					Entries.Clear();
				}
			}
			else
			{
				DeleteAllRows(connection);
				lock (Entries)
				{
					foreach (var entry in Entries.Values)
					{
						entry.SyncState = SyncState.New;
					}
					HasDirtyRows = true;
				}
				Save(connection);
			}
		}
		public virtual void Create(ISQLiteConnection connection)
		{
			var info = this.TableInfo;
			info.CreateInDB(connection);
		}

		public virtual string GetName()
		{
			var info = this.TableInfo;
			var name = info.GetName();
			return name;
		}

		public virtual TPayload TryGetPayloadForKey(string key)
		{
			// Reads without locking Entries; a missing key gives default(TPayload), which is null
			// for strings and which KeyValueTable's getters treat as missing.
			var e = Entries;
			TPayload returnValue = default(TPayload);
			if (e.ContainsKey(key))
			{
				var pair = e[key];
				returnValue = pair.Payload;
			}
			return returnValue;
		}
		public void Save(ISQLiteConnection connection)
		{
			// Without a connection, Save returns and leaves all flags and entry states as they
			// were.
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
					.Where((entry) => entry.SyncState == SyncState.Dirty || entry.SyncState == SyncState.New);
					// Merge with an empty set sends every changed entry down the add path, so
					// update runs once per changed entry with a throwaway new TEntry as pair1, and
					// the add callback does nothing.
					new List<TEntry>()
					.Merge(
						changedEntries,
						(entry) => entry.Key,
						(entry) => entry.Key,
						null,
						(pair) => { },
							update: (pair1, pair2) =>
							{
								(pair2.SyncState == SyncState.New ? insertedEntries : updatedEntries).Add(pair2);
								var statement = pair2.UpdateDBStatement(connection, info);
								if (statement != null)
								{
									statements.Add(statement);
								}
							});
				}

				// A rolled-back transaction puts the rows back to New or Dirty and leaves the flag
				// set, so the next Save writes them.
				if (!SQLiteHelper.ExecuteTransaction(connection, statements))
				{
					insertedEntries.ForEach((entry) => entry.SyncState = SyncState.New);
					updatedEntries.ForEach((entry) => entry.SyncState = SyncState.Dirty);
					return;
				}
				// The flag is cleared only after the transaction has committed.
				HasDirtyRows = false;
			}
		}
	}
}

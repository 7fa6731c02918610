using System;
using System.Collections.Generic;
using Zenmerio.Common.Debugging;
using Newtonsoft.Json;
using SyncState = Zenmerio.DataLayer.SQLite.SyncState;
using ITable = Zenmerio.DataLayer.SQLite.ITable;

namespace Zenmerio.Common.UserData
{

	/// <summary>
	/// Table whose rows carry a dictionary payload, keyed by string.
	/// </summary>
	public class DefaultTable<TId>: Table<Dictionary<string, object>,DefaultTableEntry<TId>, TId>
	{
		/// <summary>
		/// Each entry is copied through DefaultTableEntry's copy constructor, which clones the
		/// payload, so edits to the clone leave the source alone.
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
				// Throws KeyNotFoundException for a missing key instead of returning null.
				return this.Entries [key];
			}
		}

		public void SetDictionary(Dictionary<string, object> value, string key)
		{
			var attribute = GenericAttributes.Wrap(value);
			SetValue(key,attribute);
		}







	}

	public class DefaultTableEntry<TId>: TableEntry<Dictionary<string, object>, TId>, IDefaultTableEntry
	{
		public DefaultTableEntry()
		{
		}

		/// <summary>
		/// The payload is cloned, while ID, sync state and key are copied as they are.
		/// </summary>
		public DefaultTableEntry(DefaultTableEntry<TId> other)
		{
			ID = other.ID;
			this.SyncState = other.SyncState;
			Key = other.Key;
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
			// Returns without logging when there is no payload.
			ITreeDescriptionAdditions.ToStringTree<GenericAttribute>(payload, null, "", false, null);
		}

		public override string ToString()
		{
			var result = ID.ToString() + "key:" + Key.ToString() + " ";
			var payload = Payload;
			result = result + payload;
			var dictionary = payload as DictionaryAttribute;
			if (dictionary != null)
			{
				foreach (var pair in dictionary.Payload)
				{
					result = result + "  (" + pair.Key + ", " + pair.Value.ToNonAttributeObjectRecursively(false) + ")\n";
				}
			}
			return result;
		}

		/// <summary>
		/// Yields null when the recursive conversion is not a dictionary.
		/// </summary>
		public override Dictionary<string, object> OldSQLiteGetter(GenericAttribute payload)
		{
			return payload.ToNonAttributeObjectRecursively(true) as Dictionary<string, object>;
		}

		public override Dictionary<string, object> SQLiteGetter(GenericAttribute payload)
		{
			var dictionary = payload as DictionaryAttribute;
			return DictionaryAttributeAdditions.ToDictionary(dictionary, true, false);
		}

		public override GenericAttribute SQLiteSetter(Dictionary<string, object> payload)
		{
			return DictionaryAttributes.Wrap(payload);
		}

		public override Dictionary<string, object> GetPayloadDictionary()
		{
			return SQLitePayload;
		}

		public object this[string key]
		{
			get{
				// Throws for a key missing from the payload dictionary.
				return SQLitePayload[key];
			}
		}

		public string StringForKey(string key)
		{
			// Non-string values come back as null rather than throwing.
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
		/// Load failures are passed to the OS handler and the old payload stays in place.
		/// </summary>
		public override void LoadFilePayload(object payload)
		{
			try
			{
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

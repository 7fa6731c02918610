/*
 * An entry for a key-value table that keeps its value as a GenericAttribute and stores it in
 * SQLite as one text column. Values are written as JSON and read back by parsing JSON, falling
 * back to the raw text. The insert statement binds key and value, and the update statement finds
 * the row by key, not by ID.
 */
using System;
using System.Collections.Generic;
using SyncState = Zenmerio.DataLayer.SQLite.SyncState;
using SQLitePCL;

namespace Zenmerio.Common.UserData
{
	public class KeyValueTableEntry:TableEntry <String,Int32>
	{


		public KeyValueTableEntry()
		{
		}

        public KeyValueTableEntry(string key, string payload = null, Int32 id = -1, SyncState state = SyncState.New) : base(key, payload, id, state)
        {
        }



        /// <summary>
        /// The copy takes the same Payload reference as the other entry.
        /// </summary>
        public KeyValueTableEntry(KeyValueTableEntry other)
        {
            Key = other.Key;
            Payload = other.Payload;
            ID = other.ID;
            this.SyncState = other.SyncState;
        }



		#region implemented abstract members of TableEntry

		public override TOutput Accept<TOutput> (ITableEntryVisitor<TOutput> visitor)
		{
			TOutput result = visitor.Visit (this);
			return result;
		}

        public override string OldSQLiteGetter(GenericAttribute payload)
        {
            string result = null;

            // Serialization errors are ignored and give null, so a value that cannot be written to
            // text reads as missing.
            var obj = (payload != null) ? payload.ToNonAttributeObjectRecursively(false) : null;
            if (obj != null)
            {
                try
                {
                    result = Newtonsoft.Json.JsonConvert.SerializeObject(obj);
                }
                catch 
                {
                }
            }
            return result;
        }

        public override string SQLiteGetter(GenericAttribute payload)
        {
            // Unlike the older getter, this uses ToNonAttributeObjectRecursively(true), and
            // serialization errors are not caught.
            var val = (payload != null) ? payload.ToNonAttributeObjectRecursively(true) : null;
            if (val != null)
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(val);
            }
            return null;
        }

        public override GenericAttribute SQLiteSetter(string payload)
        {
            object obj;
            try
            {
                // Example: the text 42 parses as a JSON number, while text that is not valid JSON,
                // such as abc without quotes, throws and is wrapped as the raw string.
                obj = Newtonsoft.Json.JsonConvert.DeserializeObject(payload);
            }
            catch  
            {
                obj = payload;
            }
            var result = GenericAttributes.Wrap(obj);
            return result;
        }

        public override Dictionary<string, object> GetPayloadDictionary()
        {
            // The single value is shown under the column name "value".
            return new Dictionary<string, object>() { {"value", SQLitePayload} };
        }
        #endregion




        public override void LoadFilePayload(object payload)
        {
            var payloadData = GenericAttributes.Wrap(payload);
            Payload = (payloadData);
        }
        public override string EncodePayload()
        {
            return SQLitePayload;
        }

        public override ISQLiteStatement InsertIntoDBStatement(ISQLiteConnection connection, TableInfo<int> info)
        {
            string name = info.GetName();
            string key = Key;
            string value = SQLitePayload;

            string queryStr = "INSERT INTO " + name
                     + " (key, value) "
                    + " VALUES(?, ?)";

            ISQLiteStatement statement = connection.Prepare(queryStr);
            statement.Bind(1, key);
            statement.Bind(2, value);
            return statement;
        }

        public override ISQLiteStatement ReplaceInDBStatement(ISQLiteConnection connection, TableInfo<int> info)
        {
            string name = info.GetName();
            string key = Key;
            string value = SQLitePayload;

            // The row is matched by key, so the update works for an entry whose ID is still -1.
            string queryStr = "UPDATE " + name
                     + " SET value = ? WHERE key = ?";

            ISQLiteStatement statement = connection.Prepare(queryStr);
            statement.Bind(1, value);
            statement.Bind(2, key);
            return statement;
        }

    }
}

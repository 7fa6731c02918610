/*
 * A table of string-keyed rows that each hold one value, stored in SQLite as text and kept in
 * memory as a GenericAttribute. The typed setters wrap the value in a matching attribute and go
 * through SetValue, which creates rows or marks them dirty. The typed getters read the payload
 * through ValueForKey. When the key is missing or the value cannot be converted, they return a
 * marker (NaN, Int32.MinValue, the byte default or an unknown FuzzyBool), and the overloads that
 * take a default replace that marker with the default. Rows are loaded from SQLite as ID, key and
 * value columns.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Collections.Generic;
using Zenmerio.Common;
using ITable = Zenmerio.DataLayer.SQLite.ITable;
using SQLitePCL;
using SyncState = Zenmerio.DataLayer.SQLite.SyncState;

namespace Zenmerio.Common.UserData
{


    public class KeyValueTable : Table<string, KeyValueTableEntry, Int32>, IFlexibleDictionary
    {

        public IEnumerable<string> AllKeys()
        {
            return this.Entries.Keys;
        }

        public KeyValueTableInfo KeyValueTableInfo()
        {
            var data = this.TableInfo as KeyValueTableInfo;
            return data;
        }

        /// <summary>
        /// The copy shares the table info and creates a new entry object for each row, but each
        /// copied entry takes the same Payload reference as the original.
        /// </summary>
        public KeyValueTable(KeyValueTable other) : this(other.KeyValueTableInfo())
        {
            var otherEntries = other.Entries;
            foreach (var key in otherEntries.Keys)
            {
                var attribute = otherEntries[key];
                var otherEntry = new KeyValueTableEntry(attribute);
                Entries[key] = otherEntry;
            }
        }

        public KeyValueTable CloneKeyValueTable()
        {
            var clone = new KeyValueTable(this);
            return clone;
        }

        public override ITable CloneTable()
        {
            return CloneKeyValueTable();
        }

        public KeyValueTable(KeyValueTableInfo info) : base(info)
        {

        }

        public KeyValueTable(string tableName)
            : this(new KeyValueTableInfo(tableName))
        {
        }



        /// <summary>
        /// Sets the row from the text its value column holds (JSON text for structured values).
        /// </summary>
        public void UserSetString(string value, string key)
        {
            // The text goes through KeyValueTableEntry.SQLiteSetter: it is parsed as JSON, or kept
            // as plain text when parsing throws.
            UserSetValue(value, key);
        }

        public void SetString(string key, string value)
        {
            this.SetValue(key, new StringAttribute(value));
        }

        public void SetInteger(string key, int value)
        {
            this.SetValue(key, new IntAttribute(value));
        }

		public void SetByte (string key, byte value)
		{
			this.SetValue (key,new ByteAttribute(value));
		}

        public void SetBool(string key, bool value)
        {
            this.SetValue(key, new BooleanAttribute(value));
        }

        public void SetDouble(string key, double value)
        {
            this.SetValue(key, new DoubleAttribute(value));
        }

        public void SetFloat(string key, float value)
        {
            this.SetValue(key, new FloatAttribute(value));
        }

        public void SetDate(string key, DateTime value)
        {
            this.SetValue(key, new DateAttribute(value));
        }

        /// <summary>
        /// Returns null when the key is missing or the payload has no string form.
        /// </summary>
        public string StringForKey(string key){
            var array = this.ValueForKey (key);
			return array?.PayloadString();
        }

        public string StringForKey(string key, string defaultValue)
        {
            return this.StringForKey(key, () =>
            {
                return defaultValue;
            });
        }

        /// <summary>
        /// The default function runs only when no string was found, so a costly default is built
        /// only when it is needed.
        /// </summary>
        public string StringForKey(string key, Func<string> getDefaultValue)
        {
            var result = this.StringForKey(key);
            if (result == null)
            {
                result = getDefaultValue();
            }
            return result;
        }

        public double DoubleForKey(string key)
        {
            var array = this.ValueForKey(key);
            // NaN stands for missing. Because of this, a stored NaN looks missing too, and the
            // overload with a default returns the default for it.
            var result = Double.NaN;

            if (array != null)
            {
                result = array.PayloadDouble(Double.NaN);
            }
            return result;
        }

        public double DoubleForKey(string key, double defaultValue)
        {
            var result = DoubleForKey(key);
            if (Double.IsNaN(result))
            {
                result = defaultValue;
            }
            return result;
        }

        public float FloatForKey(string key)
        {
            var array = this.ValueForKey(key);
            var result = Single.NaN;
            if (array != null)
            {
                result = array.PayloadFloat(Single.NaN);
            }
            return result;
        }

        public float FloatForKey(string key, float defaultValue)
        {
            var result = FloatForKey(key);
            if (Single.IsNaN(result))
            {
                result = defaultValue;
            }
            return result;
        }

        public int IntForKey(string key)
        {
            // Int32.MinValue means missing. If PayloadInt cannot give a number, the attribute's
            // ToString text is parsed as a fallback. A stored Int32.MinValue is reported as
            // missing by the overload with a default.
            var result = Int32.MinValue;
            var array = this.ValueForKey(key);
            if (array != null)
            {
                result = array.PayloadInt(Int32.MinValue);
                if (result == Int32.MinValue)
                {
                    int alternativeResult;
                    if (Int32.TryParse(array.ToString(), out alternativeResult))
                    {
                        result = alternativeResult;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The ToString fallback runs only when PayloadByte returns the default. Example: with the
        /// default 255, a stored 255 comes back as 255 either way.
        /// </summary>
        public byte ByteForKey(string key, byte defaultValue = byte.MaxValue)
        {
            var result = defaultValue;
            
            var array = this.ValueForKey(key);
            if (array != null)
            {
                result = array.PayloadByte(defaultValue);
                if (result == defaultValue)
                {
                    byte alternativeResult;
                    if (Byte.TryParse(array.ToString(), out alternativeResult))
                    {
                        result = alternativeResult;
                    }
                }
            }
            return result;
        }


        public int IntForKey(string key, int defaultValue)
        {
            var result = this.IntForKey(key);
            if (result == Int32.MinValue)
            {
                result = defaultValue;
            }
            return result;
        }


        /// <summary>
        /// There are three paths. A missing key parses null. A payload with a string form is parsed
        /// as text. Any other payload answers through PayloadBoolQ.
        /// </summary>
        public FuzzyBool BoolQForKey(string key)
        {
            var firstQuery = this.ValueForKey(key);

            string storedStringVersion = null;

            if (firstQuery != null)
            {
                storedStringVersion = firstQuery.PayloadString();
                if (storedStringVersion == null)
                {
                    var storedBooleanGenericAttribute = firstQuery.PayloadBoolQ();
                    return storedBooleanGenericAttribute;
                }
            }
            return FuzzyBoolAdditions.TryParseQ(storedStringVersion);
        }

        public bool BoolForKey(string key, bool defaultValue)
        {
            var value = this.BoolQForKey(key);
            // FirstKnown takes the default when the stored value is unknown or missing.
            var result = value.FirstKnown(defaultValue);
            return result;
        }


        public DateTime DateTimeForKey(string key, DateTime defaultValue)
        {
            // The fallback DateAttribute is made only when the key is missing or its payload is
            // null. The same default is also returned if the stored value cannot be read as a
            // date.
            var gen = this.ValueForKey(key, () =>
            {
                return new DateAttribute(defaultValue);
            });
            var result = gen.PayloadDateTime(defaultValue);
            return result;
        }
            
        public IFlexibleDictionary FlexibleDictionaryForKey(string key, IFlexibleDictionary defaultValue)
        {
            var entry = this.ValueForKey(key);
            // A payload that is not an IFlexibleDictionary, or a missing key, gives the caller's
            // default.
            return entry as IFlexibleDictionary ?? defaultValue;
        }

        public void SetFlexibleDictionary(string key, IFlexibleDictionary value){
            var attribute = GenericAttributes.Wrap(value);
            SetValue(key,attribute);
        }


        // Report a human read able version
        public override string ToString()
        {
            var count = this.Entries.Count();
            var result = string.Format("KeyValueTable {0} rows", count);
            return result;
        }

        public string ToNestedString()
        {
            // ToDictionary(true) converts nested attributes and leaves out rows with a null key or
            // value before JSON serialization.
            var dictionary = ToDictionary(true);
            var result = JsonConvert.SerializeObject(dictionary);
            return result;
        }

        public void DebugLogMe()
        {
            var nested = ToNestedString();
        }

        public override KeyValueTableEntry LoadEntryFromStatement(ISQLiteStatement statement)
        {
            var statementObject0 = statement[0];
            var statementObject1 = statement[1];
            var statementObject2 = statement[2];
            // The columns are read as 0 = ID, 1 = key, 2 = value. Convert.ToInt32 throws on a
            // non-numeric ID, and a non-string key or value makes the casts throw.
            var aID = Convert.ToInt32(statementObject0);
            var key = (string)statementObject1;
            var value = (string)statementObject2;
            // Loaded rows are Clean, so Save writes them only after a later change.
            var entry = new KeyValueTableEntry(key, value, aID, SyncState.Clean);
            return entry;
        }

    }
}

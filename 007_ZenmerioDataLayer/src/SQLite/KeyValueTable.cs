/*
 * Keeps a table of string keys mapped to string values. Typed setters encode numbers, booleans and
 * dates as text, and typed getters decode them. Setters go through Table.UserSetValue, which marks
 * rows for the next Save, while getters read only the in-memory Entries through
 * TryGetPayloadForKey. Getters without a default report a missing or unparsable value as null, NaN
 * or Int32.MinValue, and the overloads that take a default replace that signal with it.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using SQLitePCL;

namespace Zenmerio.DataLayer.SQLite
{
	public class KeyValueTable : Table<string, KeyValueTableEntry>
	{
		public KeyValueTable(KeyValueTableInfo info) : base(info)
		{
		}

		public KeyValueTable(string tableName) : this(new KeyValueTableInfo(tableName))
		{
		}

		public static KeyValueTable Empty()
		{
			return new KeyValueTable("Empty table");
		}

		public void UserSetString(string value, string key)
		{
			UserSetValue(value, key);
		}

		public void UserSetInteger(int value, string key)
		{
			var stringValue = value.ToString();
			UserSetString(stringValue, key);
		}

		public void UserSetBool(bool value, string key)
		{
			// Booleans are stored as 1 or 0, the only two texts BoolForKey maps back; any other
			// text reads as null.
			var stringValue = value ? "1" : "0";
			UserSetString(stringValue, key);
		}

		public void UserSetDouble(double value, string key)
		{
			// The R format round-trips the value, so DoubleForKey parses back the same double.
			var stringValue = value.ToString("R");
			UserSetString(stringValue, key);
		}

		public void UserSetFloat(float value, string key)
		{
			var stringValue = value.ToString("R");
			UserSetString(stringValue, key);
		}

		public void UserSetDate(DateTime value, string key)
		{
			// Only the tick count is stored, so the DateTime kind is lost and DateTimeForKey
			// returns a value of unspecified kind.
			string stringValue = value.Ticks.ToString();
			UserSetString(stringValue, key);
		}

		public string StringForKey(string key)
		{
			object valueObject = TryGetPayloadForKey(key);
			var value = valueObject as string;
			return value;
		}

		public string StringForKey(string key, string defaultValue)
		{
			var returnValue = StringForKey(key);
			if (returnValue == null)
			{
				returnValue = defaultValue;
			}
			return returnValue;
		}

		public double DoubleForKey(string key)
		{
			var v = TryGetPayloadForKey(key);

			var stringValue = v as string;
			double parsedDouble;
			// A missing key gives null text, which TryParse rejects, so both missing and
			// unparsable values become NaN.
			if (!double.TryParse(stringValue, out parsedDouble))
			{
				parsedDouble = double.NaN;
			}
			return parsedDouble;
		}

		public double DoubleForKey(string key, double defaultValue)
		{
			double roughValue = DoubleForKey(key);
			// A stored NaN cannot be told apart from a missing key and also yields the default.
			if (double.IsNaN(roughValue))
			{
				roughValue = defaultValue;
			}

			return roughValue;
		}

		public float FloatForKey(string key)
		{
			var v = TryGetPayloadForKey(key);

			var stringValue = v as string;
			float parsedFloat;
			parsedFloat = FloatAdditions.TryParse(stringValue);
			return parsedFloat;
		}

		public float FloatForKey(string key, float defaultValue)
		{
			float roughValue = FloatForKey(key);
			if (float.IsNaN(roughValue))
			{
				roughValue = defaultValue;
			}

			return roughValue;
		}

		public int IntForKey(string key)
		{
			object v = TryGetPayloadForKey(key);
			var stringValue = v as string;
			int parsedInt;
			if (!int.TryParse(stringValue, out parsedInt))
			{
				parsedInt = Int32.MinValue;
			}
			return parsedInt;
		}

		public int IntForKey(string key, int defaultValue)
		{
			int roughValue = IntForKey(key);
			// A stored Int32.MinValue is indistinguishable from the missing-value signal, so it
			// also yields the default.
			if (roughValue == Int32.MinValue)
			{
				roughValue = defaultValue;
			}
			return roughValue;
		}

		public bool? BoolForKey(string key)
		{
			object v = TryGetPayloadForKey(key);
			var stringValue = v as string;
			switch (stringValue)
			{
				case "0":
					return false;
				case "1":
					return true;
				default:
					return null;
			}
		}

		public bool BoolForKey(string key, bool defaultValue)
		{
			var roughValue = BoolForKey(key);
			var value = (roughValue == null) ? defaultValue : (bool)roughValue;
			return value;
		}

		public DateTime DateTimeForKey(string key, DateTime defaultValue)
		{
			var stringValue = StringForKey(key, null);
			DateTime returnValue;
			long? longValue = LongAdditions.TryParseQ(stringValue);
			if (longValue != null)
			{
				returnValue = new DateTime((long)longValue);
			}
			else
			{
				returnValue = defaultValue;
			}
			return returnValue;
		}

		/// <summary>
		/// Reads columns 0, 1 and 2 as ID, key and value, the layout KeyValueTableInfo creates; the
		/// casts throw if the key or value is not text.
		/// </summary>
		public override KeyValueTableEntry LoadEntryFromStatement(ISQLiteStatement statement)
		{
			var statementObject0 = statement[0];
			var statementObject1 = statement[1];
			var statementObject2 = statement[2];
			var aID = Convert.ToInt32(statementObject0);
			var key = (string)statementObject1;
			var value = (string)statementObject2;
			var entry = new KeyValueTableEntry(key, value, aID, SyncState.Clean);
			return entry;
		}

		/// <summary>
		/// Checks only rows already in memory, not the database.
		/// </summary>
		public bool ContainsKey(string key)
		{
			return Entries.ContainsKey(key);
		}
	}
}

/*
 * Converts a group of named tables to and from indented JSON that maps each table name to that
 * table's dictionary. StringForSaving serializes each non-null table with two custom converters.
 * FillTableGroup parses such text and loads each entry into the matching table, creating missing
 * ones through TableCache.CreateTable.
 */
using Zenmerio.Common;
using Zenmerio.Common.UserData;
using Zenmerio.DataLayer.UserData;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ITable = Zenmerio.DataLayer.SQLite.ITable;


namespace Zenmerio.DataLayer
{

		public static class TableGroupJsonHelper
		{
			public static string StringForSaving<TTable>(Dictionary<string, TTable> tables, Dictionary<string, ITable> inTableGroup) where TTable : ITable
			{
				Dictionary<string, Dictionary<string, object>> tableGroupDictionary = new Dictionary<string, Dictionary<string, object>>();
				foreach (string key in tables.Keys)
				{
					var table = tables[key];
					// Null tables are left out, so their names do not appear in the JSON at all.
					if (table != null)
					{
				    	// The true argument is matched by the true passed to table.Load in
				    	// FillTableGroup.
				    	Dictionary<string, object> tableDictionary = table.ToDictionary(true);
				        tableGroupDictionary[key] = tableDictionary;
					}
				}
				var converters = new List<JsonConverter>() { JsonConverters.WrappedStringDictionary, JsonConverters.SingleQuotedWrappedString }; 
				var settings = new JsonSerializerSettings() { Formatting = Formatting.Indented, Converters = converters };
				string result = JsonConvert.SerializeObject(tableGroupDictionary, settings);
				return result;
			}

			public static void FillTableGroup(Dictionary<string, ITable> inTableGroup, string contents)
			{
				// Null contents leave the group untouched.
				if (contents != null)
				{
					// A parse or load failure goes to HandleViaOS instead of being thrown. Tables
					// loaded before the failure keep their new contents.
					try
					{
                        var objectDictionary = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(contents);
                        if (objectDictionary != null)
						{
							foreach (string key in objectDictionary.Keys)
							{
								Dictionary<string, object> tableDictionary = objectDictionary[key];
								ITable table = inTableGroup.GetValueOrDefault(key);
								if (table == null)
								{
									// A name in the JSON that is not yet in the group gets a fresh
									// table, so loading can add entries to inTableGroup.
									table = TableCache.CreateTable(key);
									inTableGroup[key] = table;
								}
								table.Load(tableDictionary, true);
								inTableGroup[key] = table;
							}
						}
					}
					catch (Exception e)
					{
						e.HandleViaOS();
					}
				}
			}
        }
}

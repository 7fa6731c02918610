/*
 * Extension helpers for IFlexibleDictionary: typed array lookup with a fallback, nulling out of
 * existing keys, and a readable nested text form of a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.UserData;
using Newtonsoft.Json;

namespace Zenmerio.Common
{
	public static class IFlexibleDictionaryAdditions
	{
		/// <summary>
		/// Returns the stored value only if it is an ArrayAttribute; a missing key, a null value or
		/// a value of another type all fall back to getDefaultValue, or to a new empty
		/// ArrayAttribute when none is given. The fallback is not written back into the dictionary.
		/// </summary>
		public static ArrayAttribute ArrayForKey (
			this IFlexibleDictionary dict,
			string key,
			Func<ArrayAttribute> getDefaultValue = null
		)
		{
			ArrayAttribute arr = null;
			if (getDefaultValue is null) {
				getDefaultValue = () => new ArrayAttribute ();
			}
			if (dict.ContainsKey(key)) {
				arr = dict.ValueForKey (key, () => null) as ArrayAttribute;
			}
			if (arr is null) {
				arr = getDefaultValue ();
			}
			return arr;
		}

		/// <summary>
		/// The dictionary under key, or null.
		/// </summary>
		public static IFlexibleDictionary FlexibleDictionaryForKey (
			this IFlexibleDictionary dict, string key
		)
		{
			return dict.FlexibleDictionaryForKey (key, null);
		}

		/// <summary>
		/// Setting null rather than removing keeps the key present, and absent keys are left
		/// absent.
		/// </summary>
		public static void NullifyIfPresent (
			this IFlexibleDictionary dictionary, string key
		)
		{
			if (dictionary.ContainsKey (key)) {
				dictionary.SetValue (key, null);
			}
		}

		/// <summary>
		/// KeyValueTable formats itself, a DictionaryAttribute is turned into a plain dictionary
		/// and serialized as indented JSON, and any other type gets a label with its debug name.
		/// </summary>
		public static string ToNestedString (this IFlexibleDictionary dict)
		{
			string str;
			if (dict is KeyValueTable) {
				str = ((KeyValueTable)dict).ToNestedString ();
			} else if (dict is DictionaryAttribute) {
				Dictionary<string, object> dictionary = DictionaryAttributeAdditions.ToDictionary ((DictionaryAttribute)dict, true, false);
				str = JsonConvert.SerializeObject (dictionary, Formatting.Indented);
			} else {
				str = "Unknown FlexibleDictionary " + AnyType.DebugName (dict, true);
			}
			return str;
		}
	}
}

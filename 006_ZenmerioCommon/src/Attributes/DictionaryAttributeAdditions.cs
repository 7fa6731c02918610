using System.Collections.Generic;

namespace Zenmerio.Common
{
	public static class DictionaryAttributeAdditions
	{
		/// <summary>
		/// The plain dictionary: values converted all the way down when recursively, otherwise the
		/// attributes' own payloads. Null values are left out.
		/// </summary>
		public static Dictionary<string, object> ToDictionary(DictionaryAttribute dictionary, bool recursively, bool keepWrappedStrings)
		{
			if (dictionary == null)
			{
				return null;
			}
			var result = new Dictionary<string, object>();
			foreach (var pair in dictionary.Payload)
			{
				if (pair.Value == null)
				{
					continue;
				}
				result[pair.Key] = recursively ? pair.Value.ToNonAttributeObjectRecursively(keepWrappedStrings) : pair.Value.PayloadObject;
			}
			return result;
		}
	}
}

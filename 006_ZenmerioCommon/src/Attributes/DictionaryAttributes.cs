using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
	public static class DictionaryAttributes
	{
		public static DictionaryAttribute Wrap(Dictionary<string, object> payload)
		{
			return payload == null ? null : (DictionaryAttribute)GenericAttributes.Wrap(payload);
		}

		/// <summary>
		/// A copy of the texts; changing the attribute does not change the dictionary.
		/// </summary>
		public static DictionaryAttribute WrapReadOnly(Dictionary<string, string> payload)
		{
			if (payload == null)
			{
				return null;
			}
			return new DictionaryAttribute(payload.ToDictionary(pair => pair.Key, pair => (GenericAttribute)(pair.Value == null ? null : new StringAttribute(pair.Value))));
		}

		/// <summary>
		/// The target's state, saved into a new dictionary.
		/// </summary>
		public static DictionaryAttribute Load(IDictionaryOperationTarget target)
		{
			var result = new DictionaryAttribute();
			target?.PerformOperation(DictionaryOperations.Save(result), true);
			return result;
		}
	}
}

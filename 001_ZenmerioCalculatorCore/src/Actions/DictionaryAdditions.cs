using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Actions {
    public static class DictionaryAdditions {
        /// <summary>
        /// True only when the key is present and maps to a value other than null.
        /// </summary>
        public static bool HasNonNullValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
            where TValue : class {
            return dictionary.TryGetValue(key, out TValue value) && value != null;
        }
    }
}

using Newtonsoft.Json.Linq;

namespace Zenmerio.Calculator.Core.Json
{
    internal static class JObjectAdditions
    {
        /// <summary>
        /// The value under the first of the keys that the object holds; null when it holds none.
        /// </summary>
        public static JToken FirstValue(this JObject jObject, params string[] keys)
        {
            foreach (var key in keys)
            {
                JToken value;
                if (jObject.TryGetValue(key, out value))
                {
                    return value;
                }
            }
            return null;
        }
    }
}

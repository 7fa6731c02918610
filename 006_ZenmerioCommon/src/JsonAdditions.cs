/*
 * Newtonsoft.Json helpers: JObject lookups that return null for missing keys or wrong token types,
 * a deserializer that falls back to a supplied value, and writer methods that emit dictionaries
 * with optional key sorting and single-quoted strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenmerio.Common
{
	public static class JObjectAdditions
	{
        public static string GetStringValue (this JObject jObject, string key)
        {
            string ret = null;
            JToken token;
            if (jObject.TryGetValue(key, out token))
            {
                // Only string tokens count, so a number or object stored under the key also yields
                // null.
                if (token.Type == JTokenType.String)
                {
                    ret = token.ToString();   
                }
            }

            return ret;
        }

        public static JObject GetObjectValue(this JObject jObject, string key)
        {
            JToken token = null;
            JObject ret = null;
            if (jObject.TryGetValue(key, out token))
            {
                // A key holding a non-object token, such as an array, yields null.
                ret = token as JObject;
            }

            return ret;
        }
	}

    public static class JsonConvertCommonAdditions
    {
        public static T SafeDeserializeObject<T>(this string json, Func<T> backupValue = null)
        {
            T ret = default(T);
            
            if (json.ReturningNullCheck())
            {
                try
                {
                    ret = JsonConvert.DeserializeObject<T>(json);
                }
                catch (Exception e)
                {
                    // Parse errors are reported and swallowed, leaving ret at default so the
                    // backup applies.
                    e.HandleViaOS();
                }
            }

            // A genuine default result, such as 0 parsed for an int or a JSON null, is also
            // replaced by the backup.
            if (AnyType.EqualsDefault(ret))
            {
                ret = backupValue.SafeInvoke();
            }

            return ret;
        }
    }

    public static class JsonWriterAdditions
    {
        public static void WriteDictionary(this JsonWriter writer, Dictionary<string,object> dictionary, JsonSerializer serializer, bool sortKeys = true, bool singleQuoteStrings = false)
        {
            writer.WriteStartObject();
            IEnumerable<string> keys = dictionary.Keys;
            if (sortKeys)
            {
                // Sorting fixes the output order regardless of the dictionary's enumeration order.
                keys = keys.OrderBy(key => key);
            }

            foreach (string key in keys)
            {
                writer.WritePropertyName(key);
                object value = dictionary[key];
                // With singleQuoteStrings set, plain strings bypass the serializer; wrapped
                // payloads are single-quoted either way.
                if (singleQuoteStrings && value is string)
                {
                    writer.WriteSingleQuotedString(value as string);
                }
                else if (value is SingleQuoteSerializingStringAttribute)
                {
                    string payload = (value as SingleQuoteSerializingStringAttribute).Payload;
                    writer.WriteSingleQuotedString(payload);
                }
                else
                {
                    serializer.Serialize(writer, value);
                }
            }

            writer.WriteEndObject();
        }

        public static void WriteSingleQuotedString(this JsonWriter writer, string inputString, bool isAlreadyEscaped = false)
        {
            string escapedString = isAlreadyEscaped ? inputString : CustomEscapings.SingleQuotesOnly.Escape(inputString);
            // WriteRawValue writes this text unchanged, so the escaping step alone keeps the
            // quotes balanced; with isAlreadyEscaped true the caller must do it.
            string valueToWrite = "'" + escapedString + "'";

            writer.WriteRawValue(valueToWrite);
        }
    }
}

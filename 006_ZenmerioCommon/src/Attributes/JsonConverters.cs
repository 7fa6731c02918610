using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenmerio.Common
{
	/// <summary>
	/// The converters saved files are written with: wrapped strings single-quoted, dictionaries
	/// with sorted keys.
	/// </summary>
	public static class JsonConverters
	{
		public static JsonConverter SingleQuotedWrappedString { get; } = new SingleQuotedWrappedStringConverter();

		public static JsonConverter WrappedStringDictionary { get; } = new WrappedStringDictionaryConverter();
	}

	/// <summary>
	/// Writes a SingleQuoteSerializingStringAttribute as a single-quoted, escaped string; reads
	/// any string back into one.
	/// </summary>
	public class SingleQuotedWrappedStringConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return typeof(SingleQuoteSerializingStringAttribute).IsAssignableFrom(objectType);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteSingleQuotedString(((SingleQuoteSerializingStringAttribute)value).Payload);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
			{
				return null;
			}
			var text = Convert.ToString(reader.Value);
			if (reader is JsonTextReader textReader && textReader.QuoteChar == '\'')
			{
				text = CustomEscapings.SingleQuotesOnly.Unescape(text);
			}
			return new SingleQuoteSerializingStringAttribute(text);
		}
	}

	/// <summary>
	/// Writes a string-keyed dictionary with its keys sorted, its wrapped strings single-quoted.
	/// </summary>
	public class WrappedStringDictionaryConverter : JsonConverter
	{
		public override bool CanRead => false;

		public override bool CanConvert(Type objectType)
		{
			return typeof(Dictionary<string, object>).IsAssignableFrom(objectType);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteDictionary((Dictionary<string, object>)value, serializer);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}
	}
}

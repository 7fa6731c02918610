using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Zenmerio.Common
{
	public static class GenericAttributes
	{
		/// <summary>
		/// The attribute for a plain value: null stays null, an attribute stays itself, text, numbers,
		/// booleans and dates become leaves, dictionaries (also parsed JSON objects and other
		/// flexible dictionaries) and lists become containers. Anything else is kept as its text.
		/// </summary>
		public static GenericAttribute Wrap(this object value)
		{
			switch (value)
			{
				case null:
					return null;
				case GenericAttribute attribute:
					return attribute;
				case string text:
					return new StringAttribute(text);
				case bool b:
					return new BooleanAttribute(b);
				case double d:
					return new DoubleAttribute(d);
				case float f:
					return new FloatAttribute(f);
				case decimal m:
					return new DoubleAttribute((double)m);
				case byte by:
					return new ByteAttribute(by);
				case int i:
					return new IntAttribute(i);
				case long l:
					return (l >= int.MinValue && l <= int.MaxValue) ? (GenericAttribute)new IntAttribute((int)l) : new DoubleAttribute(l);
				case short s:
					return new IntAttribute(s);
				case DateTime date:
					return new DateAttribute(date);
				case JValue jValue:
					return Wrap(jValue.Value);
				case JObject jObject:
					return new DictionaryAttribute(jObject.Properties().ToDictionary(p => p.Name, p => Wrap(p.Value)));
				case JArray jArray:
					return new ArrayAttribute(jArray.Select(Wrap));
				case IFlexibleDictionary flexible:
					return new DictionaryAttribute(flexible.AllKeys().ToDictionary(k => k, k => flexible.ValueForKey(k, () => null)));
				case IDictionary dictionary:
					var wrapped = new Dictionary<string, GenericAttribute>();
					foreach (DictionaryEntry entry in dictionary)
					{
						wrapped[Convert.ToString(entry.Key)] = Wrap(entry.Value);
					}
					return new DictionaryAttribute(wrapped);
				case IEnumerable list:
					return new ArrayAttribute(list.Cast<object>().Select(Wrap));
				default:
					return new StringAttribute(value.ToString());
			}
		}
	}
}

/*
 * Holds a string-keyed node of the attribute tree and exposes it three ways: as a mutable
 * dictionary, as a flexible dictionary with typed readers and writers, and as a visitable,
 * cloneable, comparable attribute. Every member reads or writes the one Payload dictionary, so a
 * change made through any interface shows through the others. The typed readers all go through
 * ValueForKey and fall back to the caller's default for a missing key. The setters go through
 * SetValue, so storing null deletes the key. Requirement trimming reads the "requires" entry
 * through RequiredKeys and rebuilds the dictionary without the children whose own requirements are
 * unmet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
	/// <summary>
	/// A string-keyed node; also a flexible dictionary, so settings load from and save into it. A
	/// null value removes its key. A dictionary with RequirementsKey ("requires": one requirement
	/// name, a comma-separated list, or an array of names) is kept only where all are met.
	/// </summary>
	public class DictionaryAttribute : GenericAttribute, IFlexibleDictionary, IDictionary<string, GenericAttribute>, IReadOnlyDictionary<string, GenericAttribute>
	{
		public const string RequirementsKey = "requires";

		public Dictionary<string, GenericAttribute> Payload { get; private set; }

		public DictionaryAttribute()
		{
			Payload = new Dictionary<string, GenericAttribute>();
		}

		public DictionaryAttribute(Dictionary<string, GenericAttribute> payload)
		{
			// The given dictionary is kept, not copied, so later changes to it show here and the
			// other way round; null gives an empty one.
			Payload = payload ?? new Dictionary<string, GenericAttribute>();
		}

		public override object PayloadObject => Payload;

		#region Dictionary

		/// <summary>
		/// Reading a missing key throws; setting null removes the key.
		/// </summary>
		public GenericAttribute this[string key]
		{
			get
			{
				return Payload[key];
			}
			set
			{
				SetValue(key, value);
			}
		}

		public int Count => Payload.Count;

		public ICollection<string> Keys => Payload.Keys;

		public ICollection<GenericAttribute> Values => Payload.Values;

		IEnumerable<string> IReadOnlyDictionary<string, GenericAttribute>.Keys => Payload.Keys;

		IEnumerable<GenericAttribute> IReadOnlyDictionary<string, GenericAttribute>.Values => Payload.Values;

		public bool IsReadOnly => false;

		public void Add(string key, GenericAttribute value)
		{
			// Unlike the indexer, this throws on a duplicate key and keeps a null value rather
			// than removing the key.
			Payload.Add(key, value);
		}

		public void Add(KeyValuePair<string, GenericAttribute> item)
		{
			Payload.Add(item.Key, item.Value);
		}

		public void Clear()
		{
			Payload.Clear();
		}

		public bool Contains(KeyValuePair<string, GenericAttribute> item)
		{
			return ((ICollection<KeyValuePair<string, GenericAttribute>>)Payload).Contains(item);
		}

		public void CopyTo(KeyValuePair<string, GenericAttribute>[] array, int arrayIndex)
		{
			((ICollection<KeyValuePair<string, GenericAttribute>>)Payload).CopyTo(array, arrayIndex);
		}

		public bool Remove(KeyValuePair<string, GenericAttribute> item)
		{
			return ((ICollection<KeyValuePair<string, GenericAttribute>>)Payload).Remove(item);
		}

		public bool ContainsKey(string key)
		{
			// A null key gives false here instead of the exception Dictionary.ContainsKey would
			// throw.
			return key != null && Payload.ContainsKey(key);
		}

		public bool TryGetValue(string key, out GenericAttribute value)
		{
			return Payload.TryGetValue(key, out value);
		}

		public bool Remove(string key)
		{
			return Payload.Remove(key);
		}

		public IEnumerable<string> AllKeys()
		{
			return Payload.Keys;
		}

		/// <summary>
		/// The value of the first key present, or null.
		/// </summary>
		public GenericAttribute FirstValue(params string[] keys)
		{
			foreach (var key in keys)
			{
				GenericAttribute value;
				if (Payload.TryGetValue(key, out value))
				{
					return value;
				}
			}
			return null;
		}

		public DictionaryAttribute DictionaryForKey(string key)
		{
			// Null both for a missing key and for a value of another kind.
			return ValueForKey(key) as DictionaryAttribute;
		}

		public IEnumerator<KeyValuePair<string, GenericAttribute>> GetEnumerator()
		{
			return Payload.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		#region IFlexibleDictionary

		public void SetValue(string key, GenericAttribute value)
		{
			// Null deletes rather than stores, which keeps Payload free of null values for
			// everything written through the indexer or the Set methods.
			if (value == null)
			{
				Payload.Remove(key);
			}
			else
			{
				Payload[key] = value;
			}
		}

		public void SetString(string key, string value)
		{
			SetValue(key, value == null ? null : new StringAttribute(value));
		}

		public void SetInteger(string key, int value)
		{
			SetValue(key, new IntAttribute(value));
		}

		public void SetByte(string key, byte value)
		{
			SetValue(key, new ByteAttribute(value));
		}

		public void SetBool(string key, bool value)
		{
			SetValue(key, new BooleanAttribute(value));
		}

		public void SetFloat(string key, float value)
		{
			SetValue(key, new FloatAttribute(value));
		}

		public void SetDouble(string key, double value)
		{
			SetValue(key, new DoubleAttribute(value));
		}

		public void SetDate(string key, DateTime value)
		{
			SetValue(key, new DateAttribute(value));
		}

		public void SetFlexibleDictionary(string key, IFlexibleDictionary value)
		{
			// Wrap returns attributes unchanged, so a DictionaryAttribute passed in is stored as
			// the same object. Any other flexible dictionary is copied into a new one, and null
			// removes the key.
			SetValue(key, GenericAttributes.Wrap(value));
		}

		public GenericAttribute ValueForKey(string key)
		{
			GenericAttribute value = null;
			// A null key gives null instead of the exception Dictionary.TryGetValue would throw.
			if (key != null)
			{
				Payload.TryGetValue(key, out value);
			}
			return value;
		}

		public GenericAttribute ValueForKey(string key, Func<GenericAttribute> onFailure)
		{
			// onFailure runs only when the key is missing or holds null; without it the result is
			// null.
			return ValueForKey(key) ?? onFailure?.Invoke();
		}

		/// <summary>
		/// Null (or the default) for a missing key or a value that is not text.
		/// </summary>
		public string StringForKey(string key, string defaultValue = null)
		{
			return ValueForKey(key)?.PayloadString() ?? defaultValue;
		}

		public string StringForKey(string key, Func<string> getDefaultValue)
		{
			// getDefaultValue is called only when the key is missing or its value gives no text.
			return ValueForKey(key)?.PayloadString() ?? getDefaultValue();
		}

		public int IntForKey(string key, int defaultValue)
		{
			var value = ValueForKey(key);
			if (value == null)
			{
				return defaultValue;
			}
			int result;
			// StringAttribute does not override PayloadInt, so text like "42" is parsed here. Text
			// that fails to parse, such as "4.2", falls through to PayloadInt and gives the
			// default.
			if (value is StringAttribute && int.TryParse(value.PayloadString(), out result))
			{
				return result;
			}
			return value.PayloadInt(defaultValue);
		}

		public byte ByteForKey(string key, byte defaultValue)
		{
			var value = ValueForKey(key);
			if (value == null)
			{
				return defaultValue;
			}
			byte result;
			// Same as for ints: "200" gives 200, while "300" fails byte.TryParse and ends with the
			// default.
			if (value is StringAttribute && byte.TryParse(value.PayloadString(), out result))
			{
				return result;
			}
			return value.PayloadByte(defaultValue);
		}

		/// <summary>
		/// A boolean, or a text such as "true"; otherwise the default.
		/// </summary>
		public bool BoolForKey(string key, bool defaultValue)
		{
			var value = ValueForKey(key);
			if (value == null)
			{
				return defaultValue;
			}
			var q = value.PayloadBoolQ();
			// Maybe means the value is not a BooleanAttribute. Text "True" or "false" parses,
			// while "yes" or a number (whose PayloadString is null) gives the default.
			if (q == FuzzyBool.Maybe)
			{
				bool parsed;
				if (bool.TryParse(value.PayloadString(), out parsed))
				{
					return parsed;
				}
				return defaultValue;
			}
			return q == FuzzyBool.True;
		}

		public float FloatForKey(string key, float defaultValue = float.NaN)
		{
			var value = ValueForKey(key);
			// A StringAttribute parses through its own PayloadFloat with the invariant culture, so
			// "1.5" gives 1.5; a boolean or date value gives the default.
			return value == null ? defaultValue : value.PayloadFloat(defaultValue);
		}

		public double DoubleForKey(string key, double defaultValue = double.NaN)
		{
			var value = ValueForKey(key);
			return value == null ? defaultValue : value.PayloadDouble(defaultValue);
		}

		public DateTime DateTimeForKey(string key, DateTime defaultValue)
		{
			var value = ValueForKey(key);
			return value == null ? defaultValue : value.PayloadDateTime(defaultValue);
		}

		public IFlexibleDictionary FlexibleDictionaryForKey(string key, IFlexibleDictionary defaultValue)
		{
			// Any value that is not an IFlexibleDictionary, such as text, gives the default.
			return ValueForKey(key) as IFlexibleDictionary ?? defaultValue;
		}

		#endregion

		#region GenericAttribute

		public override TResult Accept<TResult>(IResultingAttributeVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}

		public override GenericAttribute CloneAttribute()
		{
			// A deep copy: each value is cloned, and the ?. keeps a null value (stored through
			// Add) as a null entry instead of throwing.
			return new DictionaryAttribute(Payload.ToDictionary(pair => pair.Key, pair => pair.Value?.CloneAttribute()));
		}

		public override GenericAttribute CloneAttributeButReplaceString(string oldValue, string newValue)
		{
			return new DictionaryAttribute(Payload.ToDictionary(pair => pair.Key, pair => pair.Value?.CloneAttributeButReplaceString(oldValue, newValue)));
		}

		public override bool EqualsAttribute(GenericAttribute other)
		{
			var otherDictionary = other as DictionaryAttribute;
			// Equal counts plus every key found with an equal value mean the other side has no
			// extra keys, so one pass suffices. Values are compared deeply, and two nulls under
			// the same key count as equal.
			if (otherDictionary == null || otherDictionary.Count != Count)
			{
				return false;
			}
			foreach (var pair in Payload)
			{
				GenericAttribute otherValue;
				if (!otherDictionary.Payload.TryGetValue(pair.Key, out otherValue) || !GenericAttributeAdditions.AttributesAreEqual(pair.Value, otherValue, true))
				{
					return false;
				}
			}
			return true;
		}

		public override object ToNonAttributeObjectRecursively(bool keepWrappedStrings)
		{
			return DictionaryAttributeAdditions.ToDictionary(this, true, keepWrappedStrings);
		}

		/// <summary>
		/// The requirement names this dictionary asks for.
		/// </summary>
		public IEnumerable<string> RequiredKeys()
		{
			var value = ValueForKey(RequirementsKey);
			var array = value as ArrayAttribute;
			if (array != null)
			{
				// Array entries that are not text, or are empty, are dropped; e.g. ["a", 3, ""]
				// gives just "a".
				return array.Select(a => a?.PayloadString()).Where(s => !string.IsNullOrEmpty(s)).ToList();
			}
			var text = value?.PayloadString();
			if (string.IsNullOrEmpty(text))
			{
				return Enumerable.Empty<string>();
			}
			// One name or a comma list: "a, b,,c" splits to "a", " b", "", "c" and trims to a, b
			// and c.
			return text.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
		}

		protected internal override GenericAttribute DoTrimWithMetRequirements(Requirements met, bool recursive)
		{
			// This node's own requirements are checked before any child is looked at, so a failing
			// dictionary is dropped whole.
			if (!met.MeetsAll(RequiredKeys()))
			{
				return null;
			}
			if (!recursive)
			{
				// Without recursion the same instance comes back, not a copy, and nested
				// dictionaries keep their requirements unchecked.
				return this;
			}
			// The copy shares leaf objects with the original, since leaves trim to themselves;
			// only nodes that override the trim are rebuilt.
			var trimmed = new DictionaryAttribute();
			foreach (var pair in Payload)
			{
				// A child that trims to null is removed by SetValue rather than kept as a null
				// entry. A text "requires" entry is a leaf and stays in the copy.
				trimmed.SetValue(pair.Key, pair.Value?.DoTrimWithMetRequirements(met, true));
			}
			return trimmed;
		}

		#endregion

		public override string ToString()
		{
			// A null value prints as nothing after the colon, since string concatenation treats
			// null as empty.
			return "{" + string.Join(", ", Payload.Select(pair => pair.Key + ": " + pair.Value)) + "}";
		}
	}
}

/*
 * Keeps named attributes in two dictionaries: writable values as GenericAttribute, and arbitrary
 * objects beside them. Subclass properties go through the Handle methods. These use KeyFor on the
 * calling member's name to find their key, then convert enums, colours and bools to and from
 * string or boolean attributes. Setting null removes a key instead of storing null. Copying clones
 * the attribute values but shares the object values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Zenmerio.Common
{
	/// <summary>
	/// Keeps named attributes in a dictionary; the Handle accessors store a property under its own
	/// name (the calling property's name without a final "Q"). Values the encoding can write are
	/// kept as attributes; objects (fonts) beside them.
	/// </summary>
	public abstract partial class AttributeDictionaryOwner : IAttributeDictionaryOwner
	{
		/// <summary>
		/// The setter is private so that CopyFrom can replace the whole dictionary.
		/// </summary>
		protected Dictionary<string, GenericAttribute> _AttributeDictionary { get; private set; } = new Dictionary<string, GenericAttribute>();

		/// <summary>
		/// Values here are copied by reference whenever an owner is copied or merged.
		/// </summary>
		protected Dictionary<string, object> _ObjectDictionary { get; private set; } = new Dictionary<string, object>();

		protected AttributeDictionaryOwner()
		{
		}

		/// <summary>
		/// A deep copy of the other owner's attributes.
		/// </summary>
		protected AttributeDictionaryOwner(AttributeDictionaryOwner cloneMe)
		{
			if (cloneMe != null)
			{
				CopyFrom(cloneMe);
			}
		}

		public abstract AttributeDictionaryOwner Clone();

		/// <summary>
		/// Replaces this owner's attributes with copies of the other's.
		/// </summary>
		protected void CopyFrom(AttributeDictionaryOwner other)
		{
			// The attribute values are cloned, so edits to the copy don't reach the other owner.
			// The objects are shared.
			_AttributeDictionary = other._AttributeDictionary.ToDictionary(pair => pair.Key, pair => pair.Value.CloneAttribute());
			_ObjectDictionary = new Dictionary<string, object>(other._ObjectDictionary);
		}

		/// <summary>
		/// Copies the other's attributes over this one's, keeping those only this one has.
		/// </summary>
		protected void MergeFrom(AttributeDictionaryOwner other)
		{
			foreach (var pair in other._AttributeDictionary)
			{
				// A key both owners have takes a clone of the other's value. A key only this owner
				// has keeps its value.
				_AttributeDictionary[pair.Key] = pair.Value.CloneAttribute();
			}
			foreach (var pair in other._ObjectDictionary)
			{
				_ObjectDictionary[pair.Key] = pair.Value;
			}
		}

		public void Clear()
		{
			_AttributeDictionary.Clear();
			_ObjectDictionary.Clear();
		}

		public void ResetAttributes()
		{
			Clear();
		}

		public int AttributeCount()
		{
			// A key stored in both dictionaries counts twice. For example, an output form set in
			// AttributeCollection adds one string attribute and one object, which is 2.
			return _AttributeDictionary.Count + _ObjectDictionary.Count;
		}

		#region Raw access

		public GenericAttribute GetAttribute(string key)
		{
			GenericAttribute value;
			_AttributeDictionary.TryGetValue(key, out value);
			return value;
		}

		/// <summary>
		/// Null removes the attribute.
		/// </summary>
		public void SetAttribute(string key, GenericAttribute value)
		{
			if (value == null)
			{
				_AttributeDictionary.Remove(key);
			}
			else
			{
				_AttributeDictionary[key] = value;
			}
		}

		protected static string KeyFor(string propertyName)
		{
			// Only one final "Q" is dropped: "HorizontalAlignmentQ" gives "HorizontalAlignment",
			// and "GhostedText" stays as it is.
			return propertyName.EndsWith("Q", StringComparison.Ordinal) ? propertyName.Substring(0, propertyName.Length - 1) : propertyName;
		}

		/// <summary>
		/// CallerMemberName supplies the calling property's name, so each property reads the key
		/// named after itself.
		/// </summary>
		protected string HandleGetString([CallerMemberName] string propertyName = null)
		{
			return GetAttribute(KeyFor(propertyName))?.PayloadString();
		}

		protected void HandleSetString(string value, [CallerMemberName] string propertyName = null)
		{
			SetAttribute(KeyFor(propertyName), value == null ? null : new StringAttribute(value));
		}

		protected TEnum? HandleGetEnumQ<TEnum>(string key) where TEnum : struct
		{
			TEnum result;
			var text = GetAttribute(key)?.PayloadString();
			// Text that does not parse reads as unset. Enum.TryParse also accepts numeric text,
			// even a number the enum has no name for.
			return (text != null && Enum.TryParse(text, out result)) ? result : (TEnum?)null;
		}

		protected void HandleSetEnumQ<TEnum>(string key, TEnum? value) where TEnum : struct
		{
			// Stored by the enum member's name, which is the form the getter parses back.
			SetAttribute(key, value.HasValue ? new StringAttribute(value.Value.ToString()) : null);
		}

		protected Color? HandleGetColorQ(string key)
		{
			int argb;
			var text = GetAttribute(key)?.PayloadString();
			// The text is eight hex digits of ARGB. For example, "FF0000FF" parses as the int
			// 0xFF0000FF, which is negative, and reads back as opaque blue.
			if (text != null && int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
			{
				return Color.FromArgb(argb);
			}
			return null;
		}

		protected void HandleSetColorQ(string key, Color? value)
		{
			// X8 pads to eight digits, so a zero alpha byte is still written.
			SetAttribute(key, value.HasValue ? new StringAttribute(value.Value.ToArgb().ToString("X8", CultureInfo.InvariantCulture)) : null);
		}

		#endregion

		#region Handle accessors

		/// <summary>
		/// Null when unset; a stored text such as "true" counts too.
		/// </summary>
		public bool? HandleGetBoolAttribute(string key)
		{
			var value = GetAttribute(key);
			if (value == null)
			{
				return null;
			}
			// Any payload other than True or False falls through to parsing the text.
			// bool.TryParse ignores case, so "TRUE" also reads as true.
			switch (value.PayloadBoolQ())
			{
				case FuzzyBool.True:
					return true;
				case FuzzyBool.False:
					return false;
			}
			bool parsed;
			return bool.TryParse(value.PayloadString(), out parsed) ? parsed : (bool?)null;
		}

		public void HandleSetBoolAttribute(string key, bool? value)
		{
			// Null removes the key, so a cleared flag and a never-set flag both read as null.
			SetAttribute(key, value.HasValue ? new BooleanAttribute(value.Value) : null);
		}

		protected HorizontalAlignmentEnum? HandleGetHorizontalAlignmentQ([CallerMemberName] string propertyName = null)
		{
			// From the HorizontalAlignmentQ property this reads the key "HorizontalAlignment".
			return HandleGetEnumQ<HorizontalAlignmentEnum>(KeyFor(propertyName));
		}

		protected void HandleSetHorizontalAlignmentQ(HorizontalAlignmentEnum? value, [CallerMemberName] string propertyName = null)
		{
			HandleSetEnumQ(KeyFor(propertyName), value);
		}

		protected VerticalAlignmentEnum? HandleGetVerticalAlignmentQ([CallerMemberName] string propertyName = null)
		{
			return HandleGetEnumQ<VerticalAlignmentEnum>(KeyFor(propertyName));
		}

		protected void HandleSetVerticalAlignmentQ(VerticalAlignmentEnum? value, [CallerMemberName] string propertyName = null)
		{
			HandleSetEnumQ(KeyFor(propertyName), value);
		}

		protected Color? HandleGetTextColorQ([CallerMemberName] string propertyName = null)
		{
			// Colours are stored under the calling property's name, in the same hex form as
			// HandleSetColorQ.
			return HandleGetColorQ(KeyFor(propertyName));
		}

		protected void HandleSetTextColorQ(Color? value, [CallerMemberName] string propertyName = null)
		{
			HandleSetColorQ(KeyFor(propertyName), value);
		}

		protected Color? HandleGetBackgroundColorQ([CallerMemberName] string propertyName = null)
		{
			// This uses the same hex ARGB storage as text colour, under the background property's
			// own key.
			return HandleGetColorQ(KeyFor(propertyName));
		}

		protected void HandleSetBackgroundColorQ(Color? value, [CallerMemberName] string propertyName = null)
		{
			HandleSetColorQ(KeyFor(propertyName), value);
		}

		#endregion
	}
}

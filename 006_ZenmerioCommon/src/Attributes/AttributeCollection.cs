using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Zenmerio.Common
{
	/// <summary>
	/// The attributes of a token, expression or attributed string: layout (location, alignment,
	/// maximum width), display (display string, ghosted text, underline, output form), the
	/// accessibility label and named flags. A token expression writes them after "@" as
	/// "key=value,key=value" (keys in order, values in the attribute escaping), which the string
	/// reader hands back to SetAttributes.
	/// </summary>
	public class AttributeCollection : AttributeDictionaryOwner
	{
		public const string LocationKey = "Location";
		public const string DisplayKey = "Display";
		public const string OutputFormKey = "OutputForm";
		public const string CursorLogicalIndexKey = "CursorLogicalIndex";

		public AttributeCollection()
		{
		}

		public AttributeCollection(AttributeCollection cloneMe) : base(cloneMe)
		{
		}

		/// <summary>
		/// The attributes written in an encoding ("key=value,key=value").
		/// </summary>
		public AttributeCollection(string encodedAttributes)
		{
			SetAttributes(encodedAttributes);
		}

		public override AttributeDictionaryOwner Clone()
		{
			return new AttributeCollection(this);
		}

		public static AttributeCollection CloneOrNull(AttributeCollection other)
		{
			return other == null ? null : new AttributeCollection(other);
		}

		#region Copying

		/// <summary>
		/// Copies the other's attributes in, over any of the same name.
		/// </summary>
		public void SetAttributes(AttributeCollection other)
		{
			if (other != null && !ReferenceEquals(other, this))
			{
				MergeFrom(other);
			}
		}

		/// <summary>
		/// Reads "key=value,key=value" (as Encoding writes it) into this collection; a pair
		/// without "=" is a flag set to true.
		/// </summary>
		public void SetAttributes(string encodedAttributes)
		{
			if (string.IsNullOrEmpty(encodedAttributes))
			{
				return;
			}
			foreach (var pair in encodedAttributes.Split(','))
			{
				var trimmed = pair.Trim();
				if (trimmed.Length == 0)
				{
					continue;
				}
				int equals = trimmed.IndexOf('=');
				if (equals < 0)
				{
					SetAttribute(trimmed, new BooleanAttribute(true));
				}
				else
				{
					var key = trimmed.Substring(0, equals).Trim();
					var value = trimmed.Substring(equals + 1);
					SetAttribute(key, new StringAttribute(value, true));
				}
			}
		}

		/// <summary>
		/// Replaces this collection's attributes with copies of the other's (none when it is null).
		/// </summary>
		public void DeepCopyAttributesFrom(AttributeCollection other)
		{
			if (other == null)
			{
				Clear();
			}
			else if (!ReferenceEquals(other, this))
			{
				CopyFrom(other);
			}
		}

		/// <summary>
		/// With replace the other's attributes take the place of these; without, they are copied
		/// over these.
		/// </summary>
		public void DeepCopyIvarsFrom(AttributeCollection other, bool replace)
		{
			if (replace)
			{
				DeepCopyAttributesFrom(other);
			}
			else
			{
				SetAttributes(other);
			}
		}

		#endregion

		#region Encoding

		public bool AnythingToEncode(EncodingAttributeHandling handling)
		{
			return _AttributeDictionary.Any(pair => handling.ShouldEncodeAttribute(pair.Key, pair.Value));
		}

		/// <summary>
		/// "key=value,key=value" of the attributes the handling wants, keys in ordinal order, each
		/// value escaped so that commas and braces cannot end it.
		/// </summary>
		public string Encoding(EncodingAttributeHandling handling)
		{
			var builder = new StringBuilder();
			foreach (var pair in _AttributeDictionary.OrderBy(p => p.Key, StringComparer.Ordinal))
			{
				if (!handling.ShouldEncodeAttribute(pair.Key, pair.Value))
				{
					continue;
				}
				if (builder.Length > 0)
				{
					builder.Append(',');
				}
				builder.Append(pair.Key).Append('=').Append(CustomEscapings.Attribute.Escape(pair.Value.ToString()));
			}
			return builder.ToString();
		}

		#endregion

		#region Attributes

		/// <summary>
		/// NaN when unset; written as "x y width height".
		/// </summary>
		public RectangleF Location
		{
			get
			{
				var text = GetAttribute(LocationKey)?.PayloadString();
				var parts = text?.Split(' ');
				float x, y, w, h;
				if (parts != null && parts.Length == 4
					&& float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
					&& float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
					&& float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out w)
					&& float.TryParse(parts[3], NumberStyles.Float, CultureInfo.InvariantCulture, out h))
				{
					return new RectangleF(x, y, w, h);
				}
				return new RectangleF(float.NaN, float.NaN, float.NaN, float.NaN);
			}
			set
			{
				bool isNaN = float.IsNaN(value.X) || float.IsNaN(value.Y) || float.IsNaN(value.Width) || float.IsNaN(value.Height);
				SetAttribute(LocationKey, isNaN ? null : new StringAttribute(string.Join(" ",
					new[] { value.X, value.Y, value.Width, value.Height }.Select(f => f.ToString("R", CultureInfo.InvariantCulture)))));
			}
		}

		public HorizontalAlignmentEnum? HorizontalAlignmentQ
		{
			get { return HandleGetHorizontalAlignmentQ(); }
			set { HandleSetHorizontalAlignmentQ(value); }
		}

		public VerticalAlignmentEnum? VerticalAlignmentQ
		{
			get { return HandleGetVerticalAlignmentQ(); }
			set { HandleSetVerticalAlignmentQ(value); }
		}

		/// <summary>
		/// Which characters are underlined, written as a run of 0 and 1.
		/// </summary>
		public BitArray Underline
		{
			get
			{
				var text = HandleGetString();
				if (text == null)
				{
					return null;
				}
				return new BitArray(text.Select(c => c == '1').ToArray());
			}
			set
			{
				HandleSetString(value == null ? null : new string(value.Cast<bool>().Select(b => b ? '1' : '0').ToArray()));
			}
		}

		public string AccessibilityLabel
		{
			get { return HandleGetString(); }
			set { HandleSetString(value); }
		}

		public string GhostedText
		{
			get { return HandleGetString(); }
			set { HandleSetString(value); }
		}

		/// <summary>
		/// Shown in place of the token's own text.
		/// </summary>
		public string AttributeDisplayString
		{
			get { return GetAttribute(DisplayKey)?.PayloadString(); }
			set { SetAttribute(DisplayKey, value == null ? null : new StringAttribute(value)); }
		}

		/// <summary>
		/// A static token is shown as a whole and the cursor does not enter it; false when unset.
		/// </summary>
		public bool IsStatic
		{
			get { return HandleGetBoolAttribute(nameof(IsStatic)) ?? false; }
			set { HandleSetBoolAttribute(nameof(IsStatic), value ? true : (bool?)null); }
		}

		/// <summary>
		/// NaN when unset.
		/// </summary>
		public float MaxWidth
		{
			get { return GetAttribute(nameof(MaxWidth))?.PayloadFloat(float.NaN) ?? float.NaN; }
			set { SetAttribute(nameof(MaxWidth), float.IsNaN(value) ? null : new FloatAttribute(value)); }
		}

		public int? CursorLogicalIndexQ
		{
			get
			{
				var value = GetAttribute(CursorLogicalIndexKey);
				int parsed;
				if (value is StringAttribute && int.TryParse(value.PayloadString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed))
				{
					return parsed;
				}
				int result = value?.PayloadInt(int.MinValue) ?? int.MinValue;
				return result == int.MinValue ? (int?)null : result;
			}
			set
			{
				SetAttribute(CursorLogicalIndexKey, value.HasValue ? new IntAttribute(value.Value) : null);
			}
		}

		/// <summary>
		/// Finds an output form by its function name (OutputForms sets it when it lists the forms).
		/// </summary>
		public static Func<string, IGetFunctionName> OutputFormNamed { get; set; }

		/// <summary>
		/// The form a number is shown in, written by its function name; read back as the form set
		/// here or, after decoding, the output form of that name.
		/// </summary>
		public IGetFunctionName OutputForm
		{
			get
			{
				var name = GetAttribute(OutputFormKey)?.PayloadString();
				if (name == null)
				{
					return null;
				}
				object kept;
				if (_ObjectDictionary.TryGetValue(OutputFormKey, out kept) && (kept as IGetFunctionName)?.FunctionName == name)
				{
					return (IGetFunctionName)kept;
				}
				return OutputFormNamed?.Invoke(name);
			}
			set
			{
				if (value == null)
				{
					_ObjectDictionary.Remove(OutputFormKey);
					SetAttribute(OutputFormKey, null);
				}
				else
				{
					_ObjectDictionary[OutputFormKey] = value;
					SetAttribute(OutputFormKey, new StringAttribute(value.FunctionName));
				}
			}
		}

		#endregion

		public override string ToString()
		{
			return Encoding(EncodingAttributeHandlings.All);
		}
	}
}

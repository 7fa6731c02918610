/*
 * Holds one text value that reads back as text or is parsed on demand as a number; the other typed
 * readers fall back to the caller's default.
 */
using System;
using System.Globalization;

namespace Zenmerio.Common
{
	/// <summary>
	/// A text leaf.
	/// </summary>
	public class StringAttribute : GenericAttribute
	{
		public string Payload { get; private set; }

		/// <summary>
		/// isEscaped: the text comes in the attribute escaping (as in an encoding's "key=value"
		/// list) and is unescaped here.
		/// </summary>
		public StringAttribute(string value, bool isEscaped = false)
		{
			// Unescaping happens only here, so Payload holds the plain text and clones pass it on
			// with isEscaped false.
			Payload = isEscaped ? CustomEscapings.Attribute.Unescape(value) : value;
		}

		public override object PayloadObject => Payload;

		public override TResult Accept<TResult>(IResultingAttributeVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}

		public override GenericAttribute CloneAttribute()
		{
			return new StringAttribute(Payload);
		}

		public override GenericAttribute CloneAttributeButReplaceString(string oldValue, string newValue)
		{
			return new StringAttribute(Payload?.Replace(oldValue, newValue));
		}

		public override bool EqualsAttribute(GenericAttribute other)
		{
			var otherString = other as StringAttribute;
			// The exact-type check keeps a plain StringAttribute from equaling a
			// SingleQuoteSerializingStringAttribute with the same text, so the quoting style
			// counts in comparisons.
			return otherString != null && otherString.GetType() == GetType() && otherString.Payload == Payload;
		}

		public override object ToNonAttributeObjectRecursively(bool keepWrappedStrings)
		{
			return Payload;
		}

		public override string PayloadString(string defaultValue = null)
		{
			return Payload ?? defaultValue;
		}

		public override double PayloadDouble(double defaultValue)
		{
			double result;
			// The invariant culture makes "1.5" parse and "1,5" fail on every machine; a null
			// Payload fails to parse and gives the default.
			return double.TryParse(Payload, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public override float PayloadFloat(float defaultValue)
		{
			float result;
			return float.TryParse(Payload, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public override string ToString()
		{
			return Payload;
		}
	}
}

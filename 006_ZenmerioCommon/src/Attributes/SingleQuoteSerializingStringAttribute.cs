/*
 * Keeps single-quoted saving tied to the text by preserving this subclass through cloning and, on
 * request, through plain-object conversion.
 */
namespace Zenmerio.Common
{
	/// <summary>
	/// A text that saved files write single-quoted (JsonConverters.SingleQuotedWrappedString),
	/// e.g. a dataset's data.
	/// </summary>
	[Newtonsoft.Json.JsonConverter(typeof(SingleQuotedWrappedStringConverter))]
	public class SingleQuoteSerializingStringAttribute : StringAttribute
	{
		public SingleQuoteSerializingStringAttribute(string value, bool isEscaped = false) : base(value, isEscaped)
		{
		}

		public override GenericAttribute CloneAttribute()
		{
			// Payload is already unescaped, so it is passed with isEscaped false to avoid
			// unescaping twice.
			return new SingleQuoteSerializingStringAttribute(Payload);
		}

		public override GenericAttribute CloneAttributeButReplaceString(string oldValue, string newValue)
		{
			return new SingleQuoteSerializingStringAttribute(Payload?.Replace(oldValue, newValue));
		}

		public override object ToNonAttributeObjectRecursively(bool keepWrappedStrings)
		{
			// Returning the attribute itself lets the JSON writer pick it out and quote it.
			return keepWrappedStrings ? (object)this : Payload;
		}
	}
}

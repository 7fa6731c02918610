using Zenmerio.Common.EncodingAttributeHandlingsSpecific;

namespace Zenmerio.Common
{
	/// <summary>
	/// Which attributes go into a token expression's encoding.
	/// </summary>
	public abstract class EncodingAttributeHandling
	{
		public abstract bool ShouldEncodeAttribute(string key, GenericAttribute attribute);

		/// <summary>
		/// The same choice without the display string.
		/// </summary>
		public EncodingAttributeHandling WithoutDisplayString()
		{
			return new EncodingAttributeHandlingWithoutDisplayString(this);
		}
	}

	public static class EncodingAttributeHandlings
	{
		public static EncodingAttributeHandling All { get; } = new EncodingAttributeHandlingAll();

		public static EncodingAttributeHandling None { get; } = new EncodingAttributeHandlingNone();

		/// <summary>
		/// Everything but the cursor position and the static mark, which belong to editing.
		/// </summary>
		public static EncodingAttributeHandling TypicalExpression { get; } = new EncodingAttributeHandlingAllButCursorPosition();

		/// <summary>
		/// A result's output form and display string only.
		/// </summary>
		public static EncodingAttributeHandling Wrapper { get; } = new EncodingAttributeHandlingWrapper();
	}
}

/*
 * Input kinds returned by ITextInput.GetTextInputType: integers, decimals, or text.
 */
namespace Zenmerio.Common.Graphics
{
	public enum TextInputType
	{
		Integer,
		PositiveInteger,
		Decimal,
		Text
	}
}

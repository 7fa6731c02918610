/*
 * Contract for receiving the final text of a native text input, returning a bool.
 */
namespace Zenmerio.Common.Graphics
{
	public interface INativeTextInput
	{
		bool InputCompletedWithText(string text);
	}
}

/*
 * Lets an external keyboard handler take plain text by wrapping it in a Key of type ExternalText,
 * and declares an abstract strategy that decides whether a source's input is accepted and handles
 * its keystrokes.
 */
using Zenmerio.Common.Actions;

namespace Zenmerio.Common
{
    public static class IExternalKeyboardAdditions
    {
		public static void HandleExternalKeypress(this IExternalKeyboard handler, string text, object data)
		{
			var key = new Key(text, KeyType.ExternalText);
			handler.HandleExternalKeypress(key, data);
		}
	}

	public abstract class ExternalKeyboardStrategy
	{
		public abstract bool AcceptsExternalKeyboardInput(IExternalKeyboard source);

		public abstract void HandleExternalKeypress(IExternalKeyboard source, Key key, object data);

	}
}

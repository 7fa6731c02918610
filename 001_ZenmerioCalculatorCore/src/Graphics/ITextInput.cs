using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.SystemKeyboard;

namespace Zenmerio.Calculator.Core.Graphics
{
	/**
	 * An object which can receive information about the proposed value for a text-based element.
	 */
	public interface ITextInput
	{
		/**
		 * @return Whether the text should be kept
		 */
		bool InputCompletedWithText (string text);

		/// <summary>
		/// Pulls the current value from the model, the opposite direction to
		/// InputCompletedWithText.
		/// </summary>
		void GetTextFromModel ();
	}
}

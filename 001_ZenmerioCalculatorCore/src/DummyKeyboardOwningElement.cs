using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	internal class DummyKeyboardOwningElement : DummyTreeOwningElement, IGetKeyboardElement, IGetKeyboard
	{
		/// <summary>
		/// Returns null when the dummy content is not a KeyboardElement.
		/// </summary>
		public KeyboardElement GetKeyboardElement()
		{
			return DummyContent as KeyboardElement;
		}
	}
}

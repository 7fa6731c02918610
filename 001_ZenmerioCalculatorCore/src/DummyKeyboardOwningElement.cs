using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core
{
	internal class DummyKeyboardOwningElement : DummyTreeOwningElement, IGetKeyboardElement, IGetKeyboard
	{
		public DummyKeyboardOwningElement(IElement parent, IElement keyboard) : base(parent, keyboard)
		{
		}

		/// <summary>
		/// Returns null when the dummy content is not a KeyboardElement.
		/// </summary>
		public KeyboardElement GetKeyboardElement()
		{
			return DummyContent as KeyboardElement;
		}
	}
}
